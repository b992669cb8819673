using UnityEngine;

/// <summary>The coins panel; while it is open, room navigation is blocked.</summary>
public class CoinsPanel : MonoBehaviour {

	public static bool isCoinsPanelActive;
}
