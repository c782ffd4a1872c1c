/*
 * Shows and hides a modal popup. Only the title and message are required, the views and buttons
 * are typed as object, and ShowModalPopup returns object.
 */
using System.Collections.Generic;

namespace ZentaNo.Interfaces
{
    public interface IModalPopup
    {
		object ShowModalPopup(
			string title, 
			string message, 
			string subTitle = null, 
			string iconImagePath = null, 
			object contentView = null, 
			object titleView = null, 
			bool showBottomClose = false, 
			string titleBarRight = null);

        void HideModalPopup();
        
		void AddButtonsToModal(List<object> buttons);
    }
}
