using UnityEngine;
using UnityEngine.UI;
using UTNotifications;
using Xunit;
public class NotificationUITests
{
	static T Add<T>(string n, Transform p, bool on = true) where T : Component
	{
		var g = new GameObject(n);
		g.transform.SetParent(p, false);
		g.SetActive(on);
		return g.AddComponent<T>();
	}
	[Fact]
	public void ButtonTextGreysWhileNotInteractable()
	{
		Play.Fresh();
		Button b = null;
		Text t = null;
		Host.Build(() => { b = Add<Button>("B", null); t = Add<Text>("T", b.transform); b.gameObject.AddComponent<ButtonHelper>(); });
		var c = t.color;
		Host.Frame();
		b.interactable = false;
		Host.Frame();
		Assert.Equal(b.GetComponent<ButtonHelper>().DisabledColor, t.color);
		b.interactable = true;
		Host.Frame();
		Assert.Equal(c, t.color);
	}
	[Fact]
	public void MoreButtonTogglesPopupWithItems()
	{
		Play.Fresh();
		var prefab = Host.RegisterPrefab("Popup", () =>
		{
			var p = Add<Popup>("Popup", null);
			p.itemTemplate = Add<Button>("Item", p.transform, false);
			Add<Text>("Label", p.itemTemplate.transform);
			return p.gameObject;
		});
		string ran = "";
		Canvas canvas = null;
		Host.Build(() =>
		{
			canvas = Add<Canvas>("Canvas", null);
			var m = Add<MoreButton>("More", Add<Image>("Panel", canvas.transform).transform);
			m.gameObject.AddComponent<Button>();
			m.PopupPrefab = prefab;
			m.MenuItems = new[] { new MoreButton.PopupMenuItem("A", () => ran += "A"), new MoreButton.PopupMenuItem("B", () => ran += "B") };
		});
		Host.Frame();
		var more = MoreButton.FindInstance();
		Assert.Equal("More", more.name);
		Host.Click(more.GetComponent<Button>());
		var popup = canvas.transform.Find("Popup(Clone)");
		Assert.Equal(3, popup.childCount);
		var item = popup.GetChild(2);
		Assert.True(item.gameObject.activeSelf);
		Assert.Equal("AB", popup.GetChild(1).GetComponentInChildren<Text>().text + item.GetComponentInChildren<Text>().text);
		Host.Click(item.GetComponent<Button>());
		Assert.Equal("B", ran);
		Host.Click(more.GetComponent<Button>());
		Assert.True(popup == null);
		Assert.Empty(Host.All<Popup>());
	}
}
