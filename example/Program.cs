// The start: plays the engine's part.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Program
{
    /// <summary>
    /// Every object made through Make, in creation order. Send and the name lookups in Do go
    /// through this list only, so objects created elsewhere, such as by Instantiate, get no Awake
    /// or FixedUpdate from here.
    /// </summary>
    readonly List<GameObject> objects = new List<GameObject>();
    public readonly SkinMod menu;
    readonly TruckController bus;
    readonly Transform needle;

    public Program()
    {
        SceneManager.LoadScene("menu");
        Application.persistentDataPath = ".";
        menu = Make<SkinMod>("menu");
        menu.inputFieldName = Make<InputField>("name");
        menu.inputFieldURL = Make<InputField>("url");
        menu.downloadResult = Make<Text>("result");
        menu.panelResult = Make<Image>("panel").gameObject;
        menu.panelResult.SetActive(false);
        menu.listContainer = Make<RectTransform>("list");
        menu.listItem = Make<RectTransform>("row", null, typeof(Text), typeof(SkinItem));
        (menu.colorSuccess, menu.colorError, menu.colorDownloading) = (new Color(0f, 1f, 0f), new Color(1f, 0f, 0f), new Color(1f, 1f, 0f));
        menu.targetBusModel = Make<Renderer>("model").gameObject;

        bus = Make<TruckController>("bus", null, typeof(Rigidbody), typeof(Renderer));
        bus.gameObject.tag = "PlayerBus";
        (bus.maxMotorTorque, bus.maxBrakeTorque) = (400f, 1000f);
        // Two axles, each filled left wheel then right. The first has no motor and the second has
        // one; both brake. Summary lists the wheels in this order, so "0/0, 0/0, 400/0, 400/0"
        // means only the second axle is driven.
        bus.axleInfos = new[] { false, true }.Select(motor => new AxleInfo { leftWheel = Wheel(), rightWheel = Wheel(), motor = motor, brake = true }).ToList();
        Make<Transform>("lights", bus.transform).gameObject.SetActive(false);
        // UIBusController and PalancaCambios share the controls object, so one press on controls,
        // such as CambiarMarcha, reaches both.
        Make<UIBusController>("controls", null, typeof(PalancaCambios)).bondiRenderer = bus.GetComponent<Renderer>();
        Make<UICameraController>("right").camControl = UICameraController.CameraControl.girar_derecha;
        Make<UICameraController>("left").camControl = UICameraController.CameraControl.girar_izquierda;
        needle = Make<RectTransform>("needle", Make<Velocimetro>("speedometer").transform);
        // Awake goes to every object before any OnEnable, and OnEnable before any Start, so Start
        // code runs after every listed Awake.
        new[] { "Awake", "OnEnable", "Start" }.ToList().ForEach(Send);
    }

    /// <summary>
    /// Creates a GameObject with T first and then the extra types, parents it and returns its T.
    /// The stub adds a Transform only when none of the types is one.
    /// </summary>
    T Make<T>(string name, Transform parent = null, params Type[] more) where T : class
    {
        var made = new GameObject(name, more.Prepend(typeof(T)).ToArray());
        made.transform.SetParent(parent);
        objects.Add(made);
        return made.GetComponent<T>();
    }

    WheelCollider Wheel() => Make<WheelCollider>("wheel", bus.transform);

    void Send(string message) => objects.ForEach(o => o.SendMessage(message));

    /// <summary>
    /// Words are split on single spaces, so "type url " gives an empty third word and clears the
    /// field. An unknown first word does nothing. A name no object has makes First throw, and with
    /// a shared name such as wheel the earliest object wins.
    /// </summary>
    public void Do(string line)
    {
        string[] words = line.Split(' ');
        switch (words[0])
        {
            case "type": objects.First(o => o.name == words[1]).GetComponent<InputField>().text = string.Join(" ", words.Skip(2)); break;
            // An optional fourth word is parsed as an integer and passed as the method's argument.
            // Without it, null is passed.
            case "press": objects.First(o => o.name == words[1]).SendMessage(words[2], words.Length > 3 ? int.Parse(words[3]) : null); break;
            case "row": menu.listContainer.GetChild(int.Parse(words[1])).gameObject.SendMessage(words[2]); break;
            case "speed": bus.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, float.Parse(words[1])); break;
            // One physics tick: FixedUpdate goes to every listed object, and TruckController turns
            // input into wheel torques there.
            case "step": Send("FixedUpdate"); break;
        }
    }

    /// <summary>
    /// One line per aspect. Tests match substrings of this text, so changing a label or the order
    /// of values breaks them.
    /// </summary>
    public string Summary()
    {
        Image panel = menu.panelResult.GetComponent<Image>();
        Texture2D skin = menu.targetBusModel.GetComponent<Renderer>().sharedMaterial.mainTexture;
        return string.Join("\n",
            panel.gameObject.activeSelf ? $"result: {menu.downloadResult.text} {panel.color}" : "result: hidden",
            "skins: " + string.Join(", ", menu.listContainer.Cast<Transform>().Select((row, i) => i + " " + row.GetComponent<Text>().text)),
            "model skin: " + (skin == null ? "none" : skin.width + "x" + skin.height),
            $"engine {TruckController.motorPrendido}, reverse {PalancaCambios.cambioReversa}, throttle {UIBusController.inputAcelerar}, brake {UIBusController.inputFrenar}",
            "wheels motor/brake: " + string.Join(", ", bus.axleInfos.SelectMany(a => new[] { a.leftWheel, a.rightWheel }).Select(w => w.motorTorque + "/" + w.brakeTorque)),
            $"brake lights {bus.GetComponent<Renderer>().sharedMaterial.GetColor("_EmissionColor").a}, lights {bus.transform.FindChild("lights").gameObject.activeSelf}",
            $"camera right {UICameraController.girarDerecha}, left {UICameraController.girarIzquierda}, needle {needle.rotation.eulerAngles.z}");
    }

    static void Main()
    {
        var program = new Program();
        Console.WriteLine(program.Summary());
        for (string line; (line = Console.ReadLine()) != null; Console.WriteLine(program.Summary()))
            program.Do(line);
    }
}
