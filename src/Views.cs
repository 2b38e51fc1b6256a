using System;
using System.Collections;
using UnityEngine;

#region DialogBaseTemplate

public class DialogBaseTemplate : MonoBehaviour
{
	private Hashtable _args;

	/// <summary>
	/// Opens the dialog at path: a GameObject of that name holding the template with its args.
	/// </summary>
	public static void Open(string path, Hashtable args, bool isModal)
	{
		var go = new GameObject(path);
		go.AddComponent<DialogBaseTemplate>()._args = args;
	}

	public void OnClickOK()
	{
		Close("OnClickOK");
	}

	public void OnClickCancel()
	{
		Close("OnClickCancel");
	}

	/// <summary>
	/// Calls the Action under that key in args and closes the dialog.
	/// </summary>
	private void Close(string key)
	{
		((Action)_args[key])();
		Destroy(gameObject);
	}
}

#endregion

#region SwithButtonView

public class SwithButtonView : MonoBehaviour
{
	public bool IsOn;

	public Action SwitchOnCallback;

	public Action SwitchOffCallback;

	/// <summary>
	/// The button's handler: flips IsOn and calls the callback of the new state.
	/// </summary>
	public void OnClick()
	{
		IsOn = !IsOn;
		if (IsOn)
			SwitchOnCallback();
		else
			SwitchOffCallback();
	}
}

#endregion
