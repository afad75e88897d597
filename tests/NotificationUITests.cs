/*
 * Checks the Notifications scene. The More button opens a popup of items and closes it again. The
 * first item disables the Notify button and greys its text to the ButtonHelper's disabled colour,
 * the second item restores it, and Notify schedules one notification titled Notify.
 */
using UnityEngine;
using UnityEngine.UI;
using UTNotifications;
using Xunit;
public class NotificationUITests
{
	const string More = "Canvas/Panel/More", Item = "Canvas/Popup(Clone)/Item(Clone)";

	[Fact]
	public void ButtonTextGreysWhileNotInteractable()
	{
		Play.Load("Notifications");
		var t = Play.Text("Panel/Notify/Text");
		var c = t.color;
		Play.Click(More);
		Play.Click(Item);
		Assert.Equal((false, t.GetComponentInParent<ButtonHelper>().DisabledColor), (Play.Shown("Canvas/Panel/Notify"), t.color));
		Play.Click(Item + "#2");
		Assert.Equal(c, t.color);
	}

	[Fact]
	public void MoreButtonTogglesPopupWithItemsAndNotifySchedules()
	{
		Play.Load("Notifications");
		Assert.Equal("More", MoreButton.FindInstance().name);
		Play.Click(More);
		var popup = GameObject.FindObjectOfType<Canvas>().transform.Find("Popup(Clone)");
		Assert.Equal(3, popup.childCount);
		Assert.Equal("Disable Notify|Enable Notify", popup.GetChild(1).GetComponentInChildren<Text>().text + "|" + popup.GetChild(2).GetComponentInChildren<Text>().text);
		Play.Click(More);
		// The popup has been destroyed, so the held reference compares equal to null.
		Assert.True(popup == null);
		Assert.Empty(Host.All<Popup>());
		Play.Click("Canvas/Panel/Notify");
		Assert.Equal("Notify", Assert.Single(Manager.Instance.scheduled).title);
	}
}
