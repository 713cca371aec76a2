/*
 * Holds one table row of twenty-four integers, arranged as eight numbered groups of a stamina, a
 * gold and a spawn value. The constructor receives every cell as text and parses each cell into
 * its field. The indexer, GetStringDataByIndex and GetStringData read those fields back as
 * strings, either by position or by column name. ToString joins all of them for logging. Fields
 * are assigned only in the constructor shown, so every reader reflects what it parsed, and a field
 * whose cell failed to parse holds 0.
 */
using System.Globalization;
using Google2u;
using UnityEngine;

namespace Google2u
{
	/// <summary>
	/// Marks the class serializable so that serializers which honour this attribute, such as
	/// Unity's, can store its public int fields.
	/// </summary>
	[System.Serializable]
	public class RoomProgressRow : IGoogle2uRow
	{
		/// <summary>
		/// Fields come in eight numbered groups of three, always in the order stamina, gold, spawn.
		/// GetStringDataByIndex and ToString follow that same order, so reordering fields or adding
		/// a group means changing Length, both switches and ToString together.
		/// </summary>
		public int _Stamina_1;
		public int _Gold_1;
		public int _Spawn_1;
		public int _Stamina_2;
		public int _Gold_2;
		public int _Spawn_2;
		public int _Stamina_3;
		public int _Gold_3;
		public int _Spawn_3;
		public int _Stamina_4;
		public int _Gold_4;
		public int _Spawn_4;
		public int _Stamina_5;
		public int _Gold_5;
		public int _Spawn_5;
		public int _Stamina_6;
		public int _Gold_6;
		public int _Spawn_6;
		public int _Stamina_7;
		public int _Gold_7;
		public int _Spawn_7;
		public int _Stamina_8;
		public int _Gold_8;
		public int _Spawn_8;

		//
		// Constructor
		//
		public RoomProgressRow(
			string __conf, string __Stamina_1, string __Gold_1, string __Spawn_1, string __Stamina_2, string __Gold_2, string __Spawn_2, string __Stamina_3, string __Gold_3, string __Spawn_3, string __Stamina_4, string __Gold_4, string __Spawn_4, string __Stamina_5, string __Gold_5, string __Spawn_5, string __Stamina_6, string __Gold_6, string __Spawn_6, string __Stamina_7, string __Gold_7, string __Spawn_7, string __Stamina_8, string __Gold_8, string __Spawn_8)
		{ 
			// Each cell is parsed with NumberStyles.Any under the invariant culture. This accepts
			// surrounding whitespace, a sign, comma thousands separators, a currency symbol, an
			// exponent or parentheses, so "1,200" gives 1200 and "(5)" gives -5. A fractional part
			// must be zero for an int, so "2.0" gives 2 while "2.5" fails.
			int value_Stamina_1;
			if( int.TryParse( __Stamina_1, NumberStyles.Any, CultureInfo.InvariantCulture, out value_Stamina_1))
			{
				// The field is written only when the parse succeeds; otherwise it keeps the
				// default value of an int field, which is 0.
				this._Stamina_1 = value_Stamina_1;
			}
			else
			{
				// On failure, including a null or empty cell or a number beyond the int range, the
				// error is logged and construction continues with the next cell rather than
				// throwing.
				Debug.LogError("Failed To Convert _Stamina_1 string: " + __Stamina_1 + " to int");
			}
			int value_Gold_1;
			if( int.TryParse( __Gold_1, NumberStyles.Any, CultureInfo.InvariantCulture, out value_Gold_1))
			{
				this._Gold_1 = value_Gold_1;
			}
			else
			{
				Debug.LogError("Failed To Convert _Gold_1 string: " + __Gold_1 + " to int");
			}
			int value_Spawn_1;
			if( int.TryParse( __Spawn_1, NumberStyles.Any, CultureInfo.InvariantCulture, out value_Spawn_1))
			{
				this._Spawn_1 = value_Spawn_1;
			}
			else
			{
				Debug.LogError("Failed To Convert _Spawn_1 string: " + __Spawn_1 + " to int");
			}
			// The same parse-or-log block repeats for groups 2 through 8. Each block is
			// independent, so one bad cell leaves every other field unaffected.
			int value_Stamina_2;
			if( int.TryParse( __Stamina_2, NumberStyles.Any, CultureInfo.InvariantCulture, out value_Stamina_2))
			{
				this._Stamina_2 = value_Stamina_2;
			}
			else
			{
				Debug.LogError("Failed To Convert _Stamina_2 string: " + __Stamina_2 + " to int");
			}
			int value_Gold_2;
			if( int.TryParse( __Gold_2, NumberStyles.Any, CultureInfo.InvariantCulture, out value_Gold_2))
			{
				this._Gold_2 = value_Gold_2;
			}
			else
			{
				Debug.LogError("Failed To Convert _Gold_2 string: " + __Gold_2 + " to int");
			}
			int value_Spawn_2;
			if( int.TryParse( __Spawn_2, NumberStyles.Any, CultureInfo.InvariantCulture, out value_Spawn_2))
			{
				this._Spawn_2 = value_Spawn_2;
			}
			else
			{
				Debug.LogError("Failed To Convert _Spawn_2 string: " + __Spawn_2 + " to int");
			}
			int value_Stamina_3;
			if( int.TryParse( __Stamina_3, NumberStyles.Any, CultureInfo.InvariantCulture, out value_Stamina_3))
			{
				this._Stamina_3 = value_Stamina_3;
			}
			else
			{
				Debug.LogError("Failed To Convert _Stamina_3 string: " + __Stamina_3 + " to int");
			}
			int value_Gold_3;
			if( int.TryParse( __Gold_3, NumberStyles.Any, CultureInfo.InvariantCulture, out value_Gold_3))
			{
				this._Gold_3 = value_Gold_3;
			}
			else
			{
				Debug.LogError("Failed To Convert _Gold_3 string: " + __Gold_3 + " to int");
			}
			int value_Spawn_3;
			if( int.TryParse( __Spawn_3, NumberStyles.Any, CultureInfo.InvariantCulture, out value_Spawn_3))
			{
				this._Spawn_3 = value_Spawn_3;
			}
			else
			{
				Debug.LogError("Failed To Convert _Spawn_3 string: " + __Spawn_3 + " to int");
			}
			int value_Stamina_4;
			if( int.TryParse( __Stamina_4, NumberStyles.Any, CultureInfo.InvariantCulture, out value_Stamina_4))
			{
				this._Stamina_4 = value_Stamina_4;
			}
			else
			{
				Debug.LogError("Failed To Convert _Stamina_4 string: " + __Stamina_4 + " to int");
			}
			int value_Gold_4;
			if( int.TryParse( __Gold_4, NumberStyles.Any, CultureInfo.InvariantCulture, out value_Gold_4))
			{
				this._Gold_4 = value_Gold_4;
			}
			else
			{
				Debug.LogError("Failed To Convert _Gold_4 string: " + __Gold_4 + " to int");
			}
			int value_Spawn_4;
			if( int.TryParse( __Spawn_4, NumberStyles.Any, CultureInfo.InvariantCulture, out value_Spawn_4))
			{
				this._Spawn_4 = value_Spawn_4;
			}
			else
			{
				Debug.LogError("Failed To Convert _Spawn_4 string: " + __Spawn_4 + " to int");
			}
			int value_Stamina_5;
			if( int.TryParse( __Stamina_5, NumberStyles.Any, CultureInfo.InvariantCulture, out value_Stamina_5))
			{
				this._Stamina_5 = value_Stamina_5;
			}
			else
			{
				Debug.LogError("Failed To Convert _Stamina_5 string: " + __Stamina_5 + " to int");
			}
			int value_Gold_5;
			if( int.TryParse( __Gold_5, NumberStyles.Any, CultureInfo.InvariantCulture, out value_Gold_5))
			{
				this._Gold_5 = value_Gold_5;
			}
			else
			{
				Debug.LogError("Failed To Convert _Gold_5 string: " + __Gold_5 + " to int");
			}
			int value_Spawn_5;
			if( int.TryParse( __Spawn_5, NumberStyles.Any, CultureInfo.InvariantCulture, out value_Spawn_5))
			{
				this._Spawn_5 = value_Spawn_5;
			}
			else
			{
				Debug.LogError("Failed To Convert _Spawn_5 string: " + __Spawn_5 + " to int");
			}
			int value_Stamina_6;
			if( int.TryParse( __Stamina_6, NumberStyles.Any, CultureInfo.InvariantCulture, out value_Stamina_6))
			{
				this._Stamina_6 = value_Stamina_6;
			}
			else
			{
				Debug.LogError("Failed To Convert _Stamina_6 string: " + __Stamina_6 + " to int");
			}
			int value_Gold_6;
			if( int.TryParse( __Gold_6, NumberStyles.Any, CultureInfo.InvariantCulture, out value_Gold_6))
			{
				this._Gold_6 = value_Gold_6;
			}
			else
			{
				Debug.LogError("Failed To Convert _Gold_6 string: " + __Gold_6 + " to int");
			}
			int value_Spawn_6;
			if( int.TryParse( __Spawn_6, NumberStyles.Any, CultureInfo.InvariantCulture, out value_Spawn_6))
			{
				this._Spawn_6 = value_Spawn_6;
			}
			else
			{
				Debug.LogError("Failed To Convert _Spawn_6 string: " + __Spawn_6 + " to int");
			}
			int value_Stamina_7;
			if( int.TryParse( __Stamina_7, NumberStyles.Any, CultureInfo.InvariantCulture, out value_Stamina_7))
			{
				this._Stamina_7 = value_Stamina_7;
			}
			else
			{
				Debug.LogError("Failed To Convert _Stamina_7 string: " + __Stamina_7 + " to int");
			}
			int value_Gold_7;
			if( int.TryParse( __Gold_7, NumberStyles.Any, CultureInfo.InvariantCulture, out value_Gold_7))
			{
				this._Gold_7 = value_Gold_7;
			}
			else
			{
				Debug.LogError("Failed To Convert _Gold_7 string: " + __Gold_7 + " to int");
			}
			int value_Spawn_7;
			if( int.TryParse( __Spawn_7, NumberStyles.Any, CultureInfo.InvariantCulture, out value_Spawn_7))
			{
				this._Spawn_7 = value_Spawn_7;
			}
			else
			{
				Debug.LogError("Failed To Convert _Spawn_7 string: " + __Spawn_7 + " to int");
			}
			int value_Stamina_8;
			if( int.TryParse( __Stamina_8, NumberStyles.Any, CultureInfo.InvariantCulture, out value_Stamina_8))
			{
				this._Stamina_8 = value_Stamina_8;
			}
			else
			{
				Debug.LogError("Failed To Convert _Stamina_8 string: " + __Stamina_8 + " to int");
			}
			int value_Gold_8;
			if( int.TryParse( __Gold_8, NumberStyles.Any, CultureInfo.InvariantCulture, out value_Gold_8))
			{
				this._Gold_8 = value_Gold_8;
			}
			else
			{
				Debug.LogError("Failed To Convert _Gold_8 string: " + __Gold_8 + " to int");
			}
			int value_Spawn_8;
			if( int.TryParse( __Spawn_8, NumberStyles.Any, CultureInfo.InvariantCulture, out value_Spawn_8))
			{
				this._Spawn_8 = value_Spawn_8;
			}
			else
			{
				Debug.LogError("Failed To Convert _Spawn_8 string: " + __Spawn_8 + " to int");
			}
		}


		//
		// Access properties
		//
		public int Length
		{
			// Fixed at 24, the number of integer fields, so the valid positions for the indexer
			// and GetStringDataByIndex are 0 through 23.
			get { return 24;}
		}

		//
		// Cell string values indexer
		//
		public string this[ int i ]
		{
			// The indexer only forwards to GetStringDataByIndex, so it shares that method's
			// out-of-range behaviour of returning an empty string instead of throwing.
			get { return GetStringDataByIndex(i); }
		}

		//
		// Access data by index
		//
		public string GetStringDataByIndex(int index)
		{
			// Starts empty, and that empty string is what any index outside 0 to 23, including a
			// negative one, returns because no case matches.
			string result = string.Empty;
			switch( index )
			{
			// An index maps to a group as index / 3 + 1 and to a column as index % 3, where 0 is
			// stamina, 1 is gold and 2 is spawn. For example, index 10 gives group 4, column 1,
			// which is _Gold_4.
			case 0:
				result = _Stamina_1.ToString();
				break;
			case 1:
				result = _Gold_1.ToString();
				break;
			case 2:
				result = _Spawn_1.ToString();
				break;
			case 3:
				result = _Stamina_2.ToString();
				break;
			case 4:
				result = _Gold_2.ToString();
				break;
			case 5:
				result = _Spawn_2.ToString();
				break;
			case 6:
				result = _Stamina_3.ToString();
				break;
			case 7:
				result = _Gold_3.ToString();
				break;
			case 8:
				result = _Spawn_3.ToString();
				break;
			case 9:
				result = _Stamina_4.ToString();
				break;
			case 10:
				result = _Gold_4.ToString();
				break;
			case 11:
				result = _Spawn_4.ToString();
				break;
			case 12:
				result = _Stamina_5.ToString();
				break;
			case 13:
				result = _Gold_5.ToString();
				break;
			case 14:
				result = _Spawn_5.ToString();
				break;
			case 15:
				result = _Stamina_6.ToString();
				break;
			case 16:
				result = _Gold_6.ToString();
				break;
			case 17:
				result = _Spawn_6.ToString();
				break;
			case 18:
				result = _Stamina_7.ToString();
				break;
			case 19:
				result = _Gold_7.ToString();
				break;
			case 20:
				result = _Spawn_7.ToString();
				break;
			case 21:
				result = _Stamina_8.ToString();
				break;
			case 22:
				result = _Gold_8.ToString();
				break;
			// Index 23 is the last case, matching Length minus one; 24 falls through to the empty
			// result.
			case 23:
				result = _Spawn_8.ToString();
				break;
			}

			// Values are formatted with the parameterless int.ToString, which uses the current
			// culture, while the constructor parsed with the invariant culture.
			return result;
		}

		//
		// Access data via col ID string
		//
		public string GetStringData( string colID )
		{
			// Any column ID with no matching case, including null, returns this empty string.
			string result = string.Empty;
			switch( colID )
			{
			// Column IDs are the field names without the leading underscore, and the match is
			// exact and case-sensitive. So "stamina_1" or "_Stamina_1" falls through to the empty
			// result.
			case "Stamina_1":
				result = _Stamina_1.ToString();
				break;
			case "Gold_1":
				result = _Gold_1.ToString();
				break;
			case "Spawn_1":
				result = _Spawn_1.ToString();
				break;
			case "Stamina_2":
				result = _Stamina_2.ToString();
				break;
			case "Gold_2":
				result = _Gold_2.ToString();
				break;
			case "Spawn_2":
				result = _Spawn_2.ToString();
				break;
			case "Stamina_3":
				result = _Stamina_3.ToString();
				break;
			case "Gold_3":
				result = _Gold_3.ToString();
				break;
			case "Spawn_3":
				result = _Spawn_3.ToString();
				break;
			case "Stamina_4":
				result = _Stamina_4.ToString();
				break;
			case "Gold_4":
				result = _Gold_4.ToString();
				break;
			case "Spawn_4":
				result = _Spawn_4.ToString();
				break;
			case "Stamina_5":
				result = _Stamina_5.ToString();
				break;
			case "Gold_5":
				result = _Gold_5.ToString();
				break;
			case "Spawn_5":
				result = _Spawn_5.ToString();
				break;
			case "Stamina_6":
				result = _Stamina_6.ToString();
				break;
			case "Gold_6":
				result = _Gold_6.ToString();
				break;
			case "Spawn_6":
				result = _Spawn_6.ToString();
				break;
			case "Stamina_7":
				result = _Stamina_7.ToString();
				break;
			case "Gold_7":
				result = _Gold_7.ToString();
				break;
			case "Spawn_7":
				result = _Spawn_7.ToString();
				break;
			case "Stamina_8":
				result = _Stamina_8.ToString();
				break;
			case "Gold_8":
				result = _Gold_8.ToString();
				break;
			case "Spawn_8":
				result = _Spawn_8.ToString();
				break;
			}
			
			// Returns either the matched field as text or the empty string set at the start; no
			// exception is raised for unknown names.
			return result;
		}

		//
		// Debug
		//
		public override string ToString ()
		{		
			// Builds a debug line of every field as "{Name : value} " pairs, in the same stamina,
			// gold, spawn order as the index switch.
			string output = string.Empty;
			output += "{Stamina_1 : " + _Stamina_1.ToString() + "} ";
			output += "{Gold_1 : " + _Gold_1.ToString() + "} ";
			output += "{Spawn_1 : " + _Spawn_1.ToString() + "} ";
			output += "{Stamina_2 : " + _Stamina_2.ToString() + "} ";
			output += "{Gold_2 : " + _Gold_2.ToString() + "} ";
			output += "{Spawn_2 : " + _Spawn_2.ToString() + "} ";
			output += "{Stamina_3 : " + _Stamina_3.ToString() + "} ";
			output += "{Gold_3 : " + _Gold_3.ToString() + "} ";
			output += "{Spawn_3 : " + _Spawn_3.ToString() + "} ";
			output += "{Stamina_4 : " + _Stamina_4.ToString() + "} ";
			output += "{Gold_4 : " + _Gold_4.ToString() + "} ";
			output += "{Spawn_4 : " + _Spawn_4.ToString() + "} ";
			output += "{Stamina_5 : " + _Stamina_5.ToString() + "} ";
			output += "{Gold_5 : " + _Gold_5.ToString() + "} ";
			output += "{Spawn_5 : " + _Spawn_5.ToString() + "} ";
			output += "{Stamina_6 : " + _Stamina_6.ToString() + "} ";
			output += "{Gold_6 : " + _Gold_6.ToString() + "} ";
			output += "{Spawn_6 : " + _Spawn_6.ToString() + "} ";
			output += "{Stamina_7 : " + _Stamina_7.ToString() + "} ";
			output += "{Gold_7 : " + _Gold_7.ToString() + "} ";
			output += "{Spawn_7 : " + _Spawn_7.ToString() + "} ";
			output += "{Stamina_8 : " + _Stamina_8.ToString() + "} ";
			output += "{Gold_8 : " + _Gold_8.ToString() + "} ";
			output += "{Spawn_8 : " + _Spawn_8.ToString() + "} ";
			// No trimming is done, so the returned string ends with the space that follows the
			// last pair.
			return output;
		}
	}
}
