/*
 * One enumeration with two modes, explicitly numbered 0 and 1.
 */
namespace NativeDialogModes
{
	public enum eModes
	{
		WEBVIEW_DIALOG_MODE = 0,
		FAST_APP_SWITCH_SHARE_DIALOG = 1,
	}
}
