// Small working replacement of Easy Touch Controls (ETC): ETCButton, with the sprites and flags the
// scripts set, and ETCInput.GetButton / GetButtonDown, which read the button of that name. The touch
// screen is a device, so the host presses and releases buttons (Press / Release).
using UnityEngine;
using UnityEngine.UI;

public class ETCButton : MonoBehaviour
{
	public Sprite normalSprite;
	public Sprite pressedSprite;
	// Off: the button takes no touch. Hidden (visible false): nothing shows to touch either.
	public bool activated = true;
	public bool visible = true;

	internal bool pressed;
	internal int pressFrame = -1;

	// host-side: a finger goes down on the button, between frames: the next frame is the frame of the
	// press (GetButtonDown). An off, hidden or disabled button takes no touch.
	public void Press()
	{
		if (!activated || !visible || !isActiveAndEnabled) return;
		pressed = true;
		pressFrame = Time.frameCount + 1;
		ShowSprite(pressedSprite);
	}

	// host-side: the finger lifts.
	public void Release()
	{
		pressed = false;
		ShowSprite(normalSprite);
	}

	void ShowSprite(Sprite sprite)
	{
		Image image = GetComponent<Image>();
		if (image != null && sprite != null) image.sprite = sprite;
	}
}

public static class ETCInput
{
	// Held down: some enabled, active button of that name is pressed.
	public static bool GetButton(string name)
	{
		foreach (ETCButton b in Object.FindObjectsOfType<ETCButton>())
			if (b.name == name && b.activated && b.pressed) return true;
		return false;
	}

	// Pressed in this very frame.
	public static bool GetButtonDown(string name)
	{
		foreach (ETCButton b in Object.FindObjectsOfType<ETCButton>())
			if (b.name == name && b.activated && b.pressed && b.pressFrame == Time.frameCount) return true;
		return false;
	}
}
