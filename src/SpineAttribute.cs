/*
 * Declares Unity property attributes that mark fields as Spine slot, skin, animation or
 * atlas-region names. The first three carry a startsWith string and a dataField string, and both
 * default to empty.
 */
using UnityEngine;

public class SpineSlot : PropertyAttribute {
	public string startsWith = string.Empty;
	public string dataField = string.Empty;

	/// <summary>
	/// Omitted arguments become empty strings, the same as the field initializers.
	/// </summary>
	public SpineSlot (string startsWith="", string dataField="") {
		this.startsWith = startsWith;
		this.dataField = dataField;
	}
}

public class SpineSkin : PropertyAttribute {
	public string startsWith = string.Empty;
	public string dataField = string.Empty;

	public SpineSkin (string startsWith="", string dataField="") {
		this.startsWith = startsWith;
		this.dataField = dataField;
	}
}

public class SpineAnimation : PropertyAttribute {
	public string startsWith = string.Empty;
	public string dataField = string.Empty;

	public SpineAnimation (string startsWith="", string dataField="") {
		this.startsWith = startsWith;
		this.dataField = dataField;
	}
}

public class SpineAtlasRegion : PropertyAttribute {
}
