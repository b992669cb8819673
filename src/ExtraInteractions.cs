using UnityEngine;

/// <summary>Extra interactions with the character; each room load clears the flush flag.</summary>
public class ExtraInteractions : MonoBehaviour {

	public static bool stopSoundRecordingDueToFlush;
}
