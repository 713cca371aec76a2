/*
 * Plain holder that pairs a notification id with its date.
 */
using UnityEngine;
using System;

public class GameNotification {
	public int id;
	public DateTime date;

	public GameNotification(int id, DateTime date) {
		this.id = id;
		this.date = date;
	}
}
