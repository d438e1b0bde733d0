using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's character on the main screen. a is the next district to win; b is the party 0 to 2,
/// or 3 for none.
/// </summary>
public class CharHandle : MonoBehaviour {
	public int a;
	public int b;
	public VoteWindowHandle vwh;
	public Image character;
	public VoteItem[] voteItem;
	public Image[] items; // one for each voteItem

	/// <summary>
	/// Shows the look for (a, b), chosen by the same mapping as the vote window's character.
	/// </summary>
	public void DrawChar (int a, int b) {
		vwh.charHandle_a = a;
		vwh.charHandle_b = b;
		vwh.SelectChar ();
		character.sprite = vwh.voteWindows [vwh.i].character;
	}

	public void changeChar () {
		DrawChar (a, b);
	}

	/// <summary>
	/// Shows each election support item that has been bought at least once.
	/// </summary>
	public void DrawItem () {
		for (int i = 0; i < voteItem.Length; i++) {
			items [i].gameObject.SetActive (voteItem [i].count > 0);
		}
	}
}
