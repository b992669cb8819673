/// <summary>The PlayerPrefs keys of the items that can be bought; a stored key means owned.</summary>
public static class Constants {
	/// <summary>
	/// PlayOrBuy tests only whether a key exists, never its value, and stores the same string in
	/// roomClicked when it offers the item. Changing a key's text therefore makes a purchase saved
	/// under the old text count as not bought.
	/// </summary>
	public const string ANIMATION_DRUMS = "AnimationDrums";
	public const string ANIMATION_SYNTHESIZER = "AnimationSynthesizer";
	public const string ANIMATION_VIOLIN = "AnimationViolin";
	public const string ANIMATION_GUITAR = "AnimationGuitar";
	public const string ANIMATION_TRUMPET = "AnimationTrumpet";
	public const string ANIMATION_WHISTLE = "AnimationWhistle";
	public const string ANIMATION_HARP = "AnimationHarp";
	public const string ANIMATION_PIANO = "AnimationPiano";
	public const string ANIMATION_SAXOPHONE = "AnimationSaxophone";
	public const string ANIMATION_XYLOPHONE = "AnimationXylophone";
	public const string ANIMATION_MIXER = "AnimationMixer";
	public const string ANIMATION_BALAPHONE = "AnimationBalaphone";
	public const string ANIMATION_FLUTE = "AnimationFlute";
	public const string ANIMATION_SING = "AnimationSing";
	public const string ANIMATION_JUMP = "AnimationJump";
	public const string ANIMATION_WALK = "AnimationWalk";
	public const string ANIMATION_RUN = "AnimationRun";
}
