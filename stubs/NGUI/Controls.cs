// Stand-in for the NGUI controls: UIButton, UIProgressBar, UIScrollBar, UIInput and UIGrid.
// Prefab fields: UIButton: onClick [{target, methodName}]; UIProgressBar/UIScrollBar: mValue (start value, 0..1), onChange;
// UIInput: label (path of its UILabel), mValue (start text), onChange; UIGrid: arrangement, cellWidth, cellHeight, maxPerLine.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Runs its onClick list when NGUI sends it OnClick (UICamera.Notify), unless disabled.</summary>
public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	/// <summary>A disabled button ignores clicks; the setter switches its collider (or the button).</summary>
	public bool isEnabled
	{
		get { var c = GetComponent<Collider>(); return enabled && (c == null || c.enabled); }
		set { var c = GetComponent<Collider>(); if (c) c.enabled = value; else enabled = value; }
	}

	public void OnClick()
	{
		if (isEnabled) EventDelegate.Execute(onClick);
	}
}

/// <summary>A bar whose value stays within 0..1; a change runs onChange.</summary>
public class UIProgressBar : MonoBehaviour
{
	[SerializeField] float mValue = 1;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	/// <summary>Set while an onChange list runs, so a value set by a handler does not call handlers again.</summary>
	static UIProgressBar notifying;

	public float value
	{
		get => mValue;
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == mValue) return;
			mValue = v;
			if (notifying != null) return;
			notifying = this;
			try { EventDelegate.Execute(onChange); }
			finally { notifying = null; }
		}
	}
}

public class UIScrollBar : UIProgressBar
{
	public float scrollValue { get => value; set => this.value = value; }
}

/// <summary>A text field: setting value shows it on the label and runs onChange.</summary>
public class UIInput : MonoBehaviour
{
	public UILabel label;
	[SerializeField] string mValue = "";
	public List<EventDelegate> onChange = new List<EventDelegate>();

	public string value
	{
		get => mValue;
		set
		{
			value ??= "";
			if (value == mValue) return;
			mValue = value;
			if (label) label.text = value;
			EventDelegate.Execute(onChange);
		}
	}
}

/// <summary>Lays its active children out in cells, row by row (or column by column), maxPerLine to a line (0: one line).</summary>
public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }
	public Arrangement arrangement;
	public float cellWidth = 200, cellHeight = 200;
	public int maxPerLine;
	/// <summary>Set it to have the grid lay its children out in its next Update.</summary>
	public bool repositionNow;

	void Start() { Reposition(); }

	void Update()
	{
		if (!repositionNow) return;
		repositionNow = false;
		Reposition();
	}

	public void AddChild(Transform t)
	{
		if (t == null) return;
		if (t.parent != transform) t.SetParent(transform, false);
		Reposition();
	}

	public void Reposition()
	{
		int along = 0, across = 0;
		foreach (Transform c in transform)
		{
			if (!c.gameObject.activeSelf) continue;
			float z = c.localPosition.z;
			c.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * along, -cellHeight * across, z)
				: new Vector3(cellWidth * across, -cellHeight * along, z);
			if (++along >= maxPerLine && maxPerLine > 0) { along = 0; across++; }
		}
	}
}
