/*
 * Holds one table row of five integers named by room-number ranges. They are parsed from text
 * cells in the constructor and read back as strings by position, by column name, or all together
 * through ToString. A cell that fails to parse is logged and its field is left at 0, and an
 * unknown index or column name yields an empty string.
 */
using System.Globalization;
using Google2u;
using UnityEngine;

namespace Google2u
{
	[System.Serializable]
	public class SpawnHPRow : IGoogle2uRow
	{
		/// <summary>
		/// Field order, from Room1_5 through Room21_End, fixes both the index mapping (0 through 4)
		/// and the ToString order.
		/// </summary>
		public int _Room1_5;
		public int _Room6_10;
		public int _Room11_15;
		public int _Room16_20;
		public int _Room21_End;

		//
		// Constructor
		//
		public SpawnHPRow(
			string __conf, string __Room1_5, string __Room6_10, string __Room11_15, string __Room16_20, string __Room21_End)
		{ 
			// Parsing uses NumberStyles.Any with the invariant culture, so a cell such as " 1,500
			// " yields 1500. A failed cell is logged and its field keeps 0.
			int value_Room1_5;
			if( int.TryParse( __Room1_5, NumberStyles.Any, CultureInfo.InvariantCulture, out value_Room1_5))
			{
				this._Room1_5 = value_Room1_5;
			}
			else
			{
				Debug.LogError("Failed To Convert _Room1_5 string: " + __Room1_5 + " to int");
			}
			int value_Room6_10;
			if( int.TryParse( __Room6_10, NumberStyles.Any, CultureInfo.InvariantCulture, out value_Room6_10))
			{
				this._Room6_10 = value_Room6_10;
			}
			else
			{
				Debug.LogError("Failed To Convert _Room6_10 string: " + __Room6_10 + " to int");
			}
			int value_Room11_15;
			if( int.TryParse( __Room11_15, NumberStyles.Any, CultureInfo.InvariantCulture, out value_Room11_15))
			{
				this._Room11_15 = value_Room11_15;
			}
			else
			{
				Debug.LogError("Failed To Convert _Room11_15 string: " + __Room11_15 + " to int");
			}
			int value_Room16_20;
			if( int.TryParse( __Room16_20, NumberStyles.Any, CultureInfo.InvariantCulture, out value_Room16_20))
			{
				this._Room16_20 = value_Room16_20;
			}
			else
			{
				Debug.LogError("Failed To Convert _Room16_20 string: " + __Room16_20 + " to int");
			}
			int value_Room21_End;
			if( int.TryParse( __Room21_End, NumberStyles.Any, CultureInfo.InvariantCulture, out value_Room21_End))
			{
				this._Room21_End = value_Room21_End;
			}
			else
			{
				Debug.LogError("Failed To Convert _Room21_End string: " + __Room21_End + " to int");
			}
		}


		//
		// Access properties
		//
		public int Length
		{
			// Length 5 matches the index cases 0 to 4; index 5 or higher, or any negative index,
			// returns an empty string.
			get { return 5;}
		}

		//
		// Cell string values indexer
		//
		public string this[ int i ]
		{
			get { return GetStringDataByIndex(i); }
		}

		//
		// Access data by index
		//
		public string GetStringDataByIndex(int index)
		{
			string result = string.Empty;
			switch( index )
			{
			case 0:
				result = _Room1_5.ToString();
				break;
			case 1:
				result = _Room6_10.ToString();
				break;
			case 2:
				result = _Room11_15.ToString();
				break;
			case 3:
				result = _Room16_20.ToString();
				break;
			case 4:
				result = _Room21_End.ToString();
				break;
			}

			return result;
		}

		//
		// Access data via col ID string
		//
		public string GetStringData( string colID )
		{
			string result = string.Empty;
			switch( colID )
			{
			// Column IDs drop the field's leading underscore and must match exactly, so
			// "Room21_End" works but "room21_end" returns an empty string.
			case "Room1_5":
				result = _Room1_5.ToString();
				break;
			case "Room6_10":
				result = _Room6_10.ToString();
				break;
			case "Room11_15":
				result = _Room11_15.ToString();
				break;
			case "Room16_20":
				result = _Room16_20.ToString();
				break;
			case "Room21_End":
				result = _Room21_End.ToString();
				break;
			}
			
			return result;
		}

		//
		// Debug
		//
		public override string ToString ()
		{		
			// Produces "{Name : value} " for each of the five fields in order, ending with a
			// trailing space.
			string output = string.Empty;
			output += "{Room1_5 : " + _Room1_5.ToString() + "} ";
			output += "{Room6_10 : " + _Room6_10.ToString() + "} ";
			output += "{Room11_15 : " + _Room11_15.ToString() + "} ";
			output += "{Room16_20 : " + _Room16_20.ToString() + "} ";
			output += "{Room21_End : " + _Room21_End.ToString() + "} ";
			return output;
		}
	}
}
