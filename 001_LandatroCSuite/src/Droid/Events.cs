/*
 * Declares delegate types used as callbacks across the Android client: permission grants, file-tab
 * folder picks, cancel, headset accept and reject, GSM call state, network state, popup buttons,
 * edit yes/no, image rotate and zoom, and tab clicks.
 */
using System;

namespace Landatro.CSuite.Droid
{
	/// <summary>
	/// vaporTime is optional and is 0 when a caller omits it.
	/// </summary>
	public delegate void OnPermissionsGranted(string permission, int vaporTime = 0);

    public delegate void OnRMFileTabFolderClick(Landatro.CSuite.SharedClient.Models.FileItemType type);

    public delegate void OnCancelButtonClicked();

	public delegate void RejectDailingCallHeadSetHook();

    public delegate void NetworkConnectionState(bool isnetworkExists);

    public delegate void AcceptHeadSetEvent(object sender, EventArgs e);

    public delegate void RejectHeadSetEvent(object sender, EventArgs e);

	public delegate void OnGSMCallStateChanged();

    //R-M Popups
    public delegate void OnRMShareClicked();
    public delegate void OnRMNewFolderClicked();
    public delegate void OnRMNewNoteClicked();
    public delegate void OnRMUploadClicked();
    public delegate void OnRMMoveClicked();

    public delegate void OnEditYesButtonClicked(string result);
    public delegate void OnEditNoButtonClicked();

    public delegate void OnImageRotateClicked(Android.Graphics.Bitmap bitmap);

    public delegate void OnImageZoom();

    public delegate void OnTabClicked();
}
