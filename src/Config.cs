using UnityEngine;

/// <summary>
/// Build settings. These scripts carry the full-game banner and its link, so they are the lite
/// edition; the full edition's achievements stay behind LITE_VERSION.
/// </summary>
[System.Serializable]
public class Config : MonoBehaviour {
	public static bool LITE_VERSION = true;
}
