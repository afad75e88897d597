using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UTNotifications
{
	public class Popup : MonoBehaviour
	{
		public Button itemTemplate;


		public void AddItem( string label, UnityAction action )
		{
			// Each entry is a copy of the template, next to it.
			GameObject item = Instantiate( itemTemplate.gameObject, itemTemplate.transform.parent, false );
			item.SetActive( true );
			item.GetComponentInChildren<Text>().text = label;
			item.GetComponent<Button>().onClick.AddListener( action );
		}
	}
}
