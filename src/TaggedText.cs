using System;

/// <summary>
/// A text set in the inspector, which LocalText translates.
/// </summary>
[Serializable]
public class TaggedText
{
	[Localizable]
	public string text;
}
