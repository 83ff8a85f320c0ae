/*
 * Stand-in for the Daikon Forge GUI library's sample scripts that the game uses, written from the
 * game's callers: dfCoverflow keeps the selected index of a scroller, and DemoListField cycles
 * through its items on each click; each raises its change event when the index changes.
 */
using System;
using UnityEngine;

public class dfCoverflow : MonoBehaviour
{
	public int selectedIndex;
	public event ValueChangedEventHandler<int> SelectedIndexChanged;

	public int SelectedIndex
	{
		get { return selectedIndex; }
		set
		{
			if (value == selectedIndex)
				return;
			selectedIndex = value;
			if (SelectedIndexChanged != null)
				SelectedIndexChanged(this, value);
		}
	}
}

public class DemoListField : MonoBehaviour
{
	public string[] Items = new string[0];
	public int selectedIndex;
	public event EventHandler SelectedIndexChanged;

	public int SelectedIndex
	{
		get { return selectedIndex; }
		set
		{
			if (value == selectedIndex)
				return;
			selectedIndex = value;
			if (SelectedIndexChanged != null)
				SelectedIndexChanged(this, EventArgs.Empty);
		}
	}

	void OnClick()
	{
		if (Items.Length > 0)
			SelectedIndex = (selectedIndex + 1) % Items.Length;
	}
}
