/*
 * Dialog whose Continue action hides the dialog through UIManager.
 */
using UnityEngine;
using Game.Managers;

namespace Game.UI.Dialogs
{
	public class UIHelpDialog : UIDialog
	{

		public void Continue()
		{
			UIManager.Instance.HideDialog(null, false);
		}
	}
}
