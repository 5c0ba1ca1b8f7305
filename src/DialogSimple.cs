/*
 * Dialog view built on AY_DialogView whose close-button handler has an empty body.
 */
using SYVORIX.UIFrame;

public class DialogSimple : AY_DialogView {
    
	public void OnCloseBtnClick()
	{
		
	}
}
