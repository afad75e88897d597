/*
 * Toggles a popup menu from a Button: one click instantiates PopupPrefab under the enclosing
 * Canvas and adds one entry per MenuItems element, and the next click destroys it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace UTNotifications
{
	[RequireComponent( typeof( Button ) )]
	public class MoreButton : MonoBehaviour
	{
		public GameObject PopupPrefab;
		public PopupMenuItem[] MenuItems;

		private GameObject popup;


		public struct PopupMenuItem
		{
			public readonly string label;
			public readonly UnityAction action;


			public PopupMenuItem( string label, UnityAction action )
			{
				this.label = label;
				this.action = action;
			}
		}


		public static MoreButton FindInstance()
		{
			// Returns the first active MoreButton found, or null when there is none.
			return FindObjectOfType<MoreButton>();
		}


		void Start()
		{
			GetComponent<Button>().onClick.AddListener( OnClick );
		}


		void OnClick()
		{
			if( popup != null )
			{
				Destroy( popup );
				popup = null;
			}
			else
			{
				popup = Instantiate( PopupPrefab, GetComponentInParent<Canvas>().transform, false );
				Popup popupCmp = popup.GetComponent<Popup>();

				foreach( PopupMenuItem menuItem in MenuItems )
					popupCmp.AddItem( menuItem.label, menuItem.action );
			}
		}
	}
}
