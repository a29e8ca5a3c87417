/*
 * Holds global graphics toggles as static flags, each false until set.
 */
using UnityEngine;

public class Settings{
	public static bool useLargeDistanceView;
	public static bool useShadows;
	public static bool useFog;
}
