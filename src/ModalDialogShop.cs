/*
 * A confirm button: when marked yes, it runs the pending gun's clickGun and clears that gun from
 * the dialog.
 */
using UnityEngine;

public class ModalDialogShop : MonoBehaviour {

	public ModalDialogShop()
	{

	}

    public bool yes;
    public ConfirmDialogShop confirm;

    public void OnClick()
    {
        if (yes && confirm.Gun != null)
        {
            confirm.Gun.clickGun();
            confirm.Gun = null;
        }
    }
}
