/*
 * Serializable pairing of a TaggedText with an IMetaStateLinked state ID.
 */
using System;
using UnityEngine;

[Serializable]
public class LinkedTaggedText : IMetaStateLinked
{
	public int msiID = 0;
	public TaggedText text;

	public int StateID
	{
		get { return msiID; }
		set { msiID = value; }
	}
}
