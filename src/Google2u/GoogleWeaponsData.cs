/*
 * Holds a fixed table of weapon stats as typed rows and lets callers look a row up by enum or by
 * name. Each WeaponsRow parses its stamina, damage and price text into ints when it is built, then
 * gives its four values back as strings by column index or column name. Weapons builds all ten
 * rows in its private constructor and shares that one object through Instance. Lookups turn a row
 * ID into a list index, so the order of rows must follow the order of rowIds.
 */
namespace Google2u
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	
	[System.Serializable]
	public class WeaponsRow : IGoogle2uRow 
	{
		public int _Stamina;
		public int _Damage;
		public int _Price;
		public string _PriceType;
	
		/// <summary>
		/// A value that fails to parse is logged and leaves its field at 0. NumberStyles.Any with
		/// the invariant culture accepts forms such as "1,000" (read as 1000) or "(5)" (read as
		/// -5). The first argument is not stored.
		/// </summary>
		public WeaponsRow( string __conf, string __Stamina, string __Damage, string __Price, string __PriceType )
		{
			int tempInt;
			if (Int32.TryParse(__Stamina, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out tempInt)) {
				_Stamina = tempInt;
			} else {
				Debug.LogError( "Failed To Convert _Stamina string: " + __Stamina + " to int");
			}
			if (Int32.TryParse(__Damage, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out tempInt)) {
				_Damage = tempInt;
			} else {
				Debug.LogError( "Failed To Convert _Damage string: " + __Damage + " to int");
			}
			if (Int32.TryParse(__Price, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out tempInt)) {
				_Price = tempInt;
			} else {
				Debug.LogError( "Failed To Convert _Price string: " + __Price + " to int");
			}
			// The price type stays as text with surrounding whitespace removed, so " gold "
			// becomes "gold".
			_PriceType = __PriceType.Trim();
		}
			
		/// <summary>
		/// Four columns, matching indexes 0 to 3 in GetStringDataByIndex.
		/// </summary>
		public int Length { get { return 4 ; } }
		
		public string this[int i]
		{
			get { return GetStringDataByIndex(i) ; }
		}
		
		/// <summary>
		/// Index 0 to 3 gives Stamina, Damage, Price and PriceType in that order; any other index
		/// gives an empty string instead of an exception.
		/// </summary>
		public string GetStringDataByIndex( int index )
		{
			string result = string.Empty;
	        switch (index)
	        {
				case 0:
					result = _Stamina.ToString();
					break;
				case 1:
					result = _Damage.ToString();
					break;
				case 2:
					result = _Price.ToString();
					break;
				case 3:
					result = _PriceType.ToString();
					break;
			}
			return result;
		}
		
		/// <summary>
		/// Column names must match exactly, case included, so "price" returns an empty string.
		/// </summary>
		public string GetStringData( string colID )
		{
			string result = string.Empty;
	        switch (colID)
	        {
				case "Stamina":
					result = _Stamina.ToString();
					break;
				case "Damage":
					result = _Damage.ToString();
					break;
				case "Price":
					result = _Price.ToString();
					break;
				case "PriceType":
					result = _PriceType.ToString();
					break;
			}
			return result;
		}
		
		/// <summary>
		/// A row built from "10","1","10","gold" prints as {Stamina : 10} {Damage : 1} {Price : 10}
		/// {PriceType : gold} with a trailing space.
		/// </summary>
		public override string ToString()
        {
			string resultString = string.Empty;
			resultString += "{Stamina : " + _Stamina.ToString() + "} ";
			resultString += "{Damage : " + _Damage.ToString() + "} ";
			resultString += "{Price : " + _Price.ToString() + "} ";
			resultString += "{PriceType : " + _PriceType.ToString() + "} ";
			return resultString;
        }
	}
	
	public sealed class Weapons : IGoogle2uDB
	{
		/// <summary>
		/// Each value's integer is also its index into Rows, so WeaponID_3 (value 2) selects the
		/// third row added.
		/// </summary>
		public enum rowIds {
			WeaponID_1,
			WeaponID_2,
			WeaponID_3,
			WeaponID_4,
			WeaponID_5,
			WeaponID_6,
			WeaponID_7,
			WeaponID_8,
			WeaponID_9,
			WeaponID_10
		}
		
		/// <summary>
		/// The single Weapons object lives in this nested class's static readonly field, and the
		/// private constructor stops any other instance being made.
		/// </summary>
		private class NestedWeapons
        {
			internal static readonly Weapons instance = new Weapons();
		}
		
		public string[] rowNames = 
		{
			"WeaponID_1",
			"WeaponID_2",
			"WeaponID_3",
			"WeaponID_4",
			"WeaponID_5",
			"WeaponID_6",
			"WeaponID_7",
			"WeaponID_8",
			"WeaponID_9",
			"WeaponID_10"
		};
		
		public List<WeaponsRow> Rows = new List<WeaponsRow>();
			
		/// <summary>
		/// Rows are added in rowIds order; changing the order here without changing the enum makes
		/// lookups return the wrong weapon.
		/// </summary>
		private Weapons()
		{			
			Rows.Add ( new WeaponsRow("WeaponID_1","10","1","10","gold") );
			Rows.Add ( new WeaponsRow("WeaponID_2","10","1","10","gold") );
			Rows.Add ( new WeaponsRow("WeaponID_3","10","1","10","gold") );
			Rows.Add ( new WeaponsRow("WeaponID_4","10","1","10","gold") );
			Rows.Add ( new WeaponsRow("WeaponID_5","10","1","10","gold") );
			Rows.Add ( new WeaponsRow("WeaponID_6","10","1","10","gold") );
			Rows.Add ( new WeaponsRow("WeaponID_7","10","1","10","gold") );
			Rows.Add ( new WeaponsRow("WeaponID_8","10","1","10","gold") );
			Rows.Add ( new WeaponsRow("WeaponID_9","10","1","10","gold") );
			Rows.Add ( new WeaponsRow("WeaponID_10","10","1","10","gold") );
		}

		public static Weapons Instance
		{
			get {
				return NestedWeapons.instance;
			}
		}
	
		/// <summary>
		/// Enum.Parse turns the name into its enum value, which then indexes Rows. An unknown name,
		/// a null string or a numeric string past the last row such as "12" all raise an
		/// ArgumentException subtype, so the error is logged and null is returned.
		/// </summary>
		public IGoogle2uRow GetGenRow( string in_RowString )
		{
			IGoogle2uRow row = null;
			try {
				row = Rows[ (int)Enum.Parse(typeof(rowIds), in_RowString) ];
			} catch (ArgumentException ) {
				Debug.LogError( in_RowString + " is not a member of the rowIds enumeration.");
			}
			return row;
		}
		
		/// <summary>
		/// The enum is cast straight to a list index with no parsing; only a KeyNotFoundException
		/// is caught, logged and turned into a null result.
		/// </summary>
		public IGoogle2uRow GetGenRow( rowIds in_RowID )
		{
			IGoogle2uRow row = null;
			try {
				row = Rows[ (int)in_RowID ];
			} catch (KeyNotFoundException e) {
				Debug.LogError( in_RowID + " not found: " + e.Message );
			}
			return row;
		}
		
		/// <summary>
		/// Same lookup as the enum overload of GetGenRow, typed as WeaponsRow so callers can read
		/// the fields without a cast.
		/// </summary>
		public WeaponsRow GetRow( rowIds in_RowID )
		{
			WeaponsRow row = null;
			try {
				row = Rows[ (int)in_RowID ];
			} catch (KeyNotFoundException e) {
				Debug.LogError( in_RowID + " not found: " + e.Message );
			}
			return row;
		}
		
		/// <summary>
		/// Same name lookup and error handling as the string overload of GetGenRow, returning the
		/// concrete row type.
		/// </summary>
		public WeaponsRow GetRow( string in_RowString )
		{
			WeaponsRow row = null;
			try {
				row = Rows[ (int)Enum.Parse(typeof(rowIds), in_RowString) ];
			} catch (ArgumentException ) {
				Debug.LogError( in_RowString + " is not a member of the rowIds enumeration.");
			}
			return row;
		}
	}
}
