/*
 * Shows the active notification from NotificationsState in a Text component, refreshing whenever
 * it changes and each time the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class NotificationsDebugText : MonoBehaviour {
	private Text _text;

	/// <summary>
	/// Caches the Text after the first lookup.
	/// </summary>
	public Text text {
		get {
			if (_text == null) {
				_text = GetComponent<Text> ();
					}
			return _text;
		}
	}

	void Awake() {
		NotificationsState.activeNotificationChangedEvent += HandleNotification;
	}

	void OnDestroy() {
		NotificationsState.activeNotificationChangedEvent -= HandleNotification;
	}



	/// <summary>
	/// Draws the current state at once, since the event only reports later changes.
	/// </summary>
	void OnEnable() {
		HandleNotification (NotificationsState.activeNotification);
	}

	void HandleNotification (GameNotification notification) {
		if (notification == null) {
			text.text="no notification";
		}else {
			// For id 5 this gives three lines: "enabled: True", "id: 5" and "date:" followed by
			// the date.
			text.text=string.Format("enabled: {0} \nid: {1} \ndate:{2}" , NotificationsState.notificationsEnabled, notification.id, notification.date);
		}
	}
}
