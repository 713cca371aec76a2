/*
 * Keeps a string-keyed table of dates in PlayerPrefs. Each entry is an index pref
 * "SavedTime_Key_n" holding a key name, plus a pref under that name holding the date text. Loading
 * scans indices from 0 until one is missing. UpdateDatePair loads if the table is null, sets the
 * date, then rewrites every pair from index 0. GetDate loads on first use and returns
 * DateTime.MinValue for an unknown key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Globalization;

public static class DateEvents {
	public static bool DataLoaded = false;

	public static string DateToString(DateTime iDate){
		return iDate.ToString();
	}

	public static DateTime StringToDate(string iDate){
		// Parses with the current culture, the same culture ToString uses in DateToString.
		return DateTime.Parse (iDate, CultureInfo.CurrentCulture, DateTimeStyles.AssumeLocal);
	}

	public static void UpdateDatePair(string Key, DateTime date){
	
		if(dates == null){
			LoadDateData();
		}

		if(!dates.ContainsKey(Key)){
			dates.Add(Key, date);
		}else{
			dates[Key] = date;
		}

		SaveDates();
	}

	/// <summary>
	/// A duplicate key keeps its first date; later ones are ignored.
	/// </summary>
	static void AddDatePair(string Key, string dateString){
		if (!dates.ContainsKey(Key)) {
			dates.Add (Key, StringToDate(dateString));
		}
	}

	public static DateTime GetDate(string Key){
		
		if (!DataLoaded) {
			LoadDateData();
		}

		if (dates.ContainsKey (Key)) {
			return dates [Key];
		} else {
			return DateTime.MinValue;
		}
	}

	static void SaveDates(){
		int index = 0;
		foreach (var pair in dates) {
			PlayerPrefs.SetString("SavedTime_Key_" + index, pair.Key);
			PlayerPrefs.SetString(pair.Key, DateToString(pair.Value));
			index++;
		}

		// Removes the stale entry left at index, and the date it names unless a pair still uses it.
		if (PlayerPrefs.HasKey ("SavedTime_Key_" + index)) {
			if (!dates.ContainsKey(PlayerPrefs.GetString("SavedTime_Key_" + index)))
				PlayerPrefs.DeleteKey(PlayerPrefs.GetString("SavedTime_Key_" + index));
			PlayerPrefs.DeleteKey("SavedTime_Key_" + index);
		}
	}

	public static void LoadDateData(){
		bool done = false;
		int index = 0;
		dates = new Dictionary<string, DateTime>();

		while(!done){
			if (PlayerPrefs.HasKey ("SavedTime_Key_" + index)) {
				// A key name whose date pref is gone is skipped, but the scan goes on to the next
				// index.
				if(PlayerPrefs.HasKey(PlayerPrefs.GetString("SavedTime_Key_" + index))){
					AddDatePair(PlayerPrefs.GetString("SavedTime_Key_" + index), PlayerPrefs.GetString(PlayerPrefs.GetString("SavedTime_Key_" + index)));
				}
			} else {
				break;
			}
			index++;
		}

		DataLoaded = true;
	}

	public static Dictionary<string, DateTime> dates = null;
}
