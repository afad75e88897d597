/*
 * Greys out a Button's child Text while the button is not interactable and restores its original
 * color afterwards, checking every frame but acting only on a change.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UTNotifications
{
	[RequireComponent( typeof( Button ) )]
	public class ButtonHelper : MonoBehaviour
	{
		public Color DisabledColor = new Color( 0.462f, 0.482f, 0.494f );


		Button button;
		Text text;
		Color initialColor;

		bool lastInteractable = true;


		void Start()
		{
			button = GetComponent<Button>();
			text = transform.GetComponentInChildren<Text>();
			initialColor = text.color;
		}


		void Update()
		{
			if( lastInteractable != button.interactable )
			{
				lastInteractable = button.interactable;
				text.color = lastInteractable ? initialColor : DisabledColor;
			}
		}
	}
}
