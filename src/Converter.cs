/*
 * Formats counts as short price labels with k and M suffixes, and at start stores a fixed integer
 * under a preference key.
 */
using UnityEngine;

public class Converter : MonoBehaviour {

	public int i;
	void Start () {
		PlayerPrefs.SetInt("teST",52650000);
	}
	
	void Update () {
		
	}

	string NumberToString(int rawNumber)
	{
		return rawNumber.ToString ();
	}
	/// <summary>
	/// Each branch first subtracts half a unit of the last shown digit, so rounding acts as
	/// truncation: 1,999,999 becomes 1,994,999, then 1.994999, then "1.99M" rather than "2M".
	/// Values under 1000 print as plain integers.
	/// </summary>
	public string FormatPriceValue(ulong num)
	{
		if(num >= 100000000)
			return (((num >= 10050000 ? (num - 500000) : num) / 1000000.0D).ToString("#M"));
		
		if(num >= 10000000)
			return (((num >= 10050000 ? (num - 50000) : num) / 1000000.0D).ToString( "0.#M")); 
		
		if(num >= 1000000)
			return (((num >= 1005000 ? (num - 5000) : num) / 1000000.0D).ToString("0.##M")); 
		
		if(num >= 100000)
			return (((num >= 100500 ? (num - 500) : num) / 1000.0D).ToString("0.k")); 
		
		if(num >= 10000)
			return (((num >= 10050 ? (num - 50) : num) / 1000.0D).ToString("0.#k")); 
		
		if(num >= 1000)
			return (((num >= 1005 ? (num - 5) : num) / 1000.0D).ToString("0.##k")); 
		
		return num.ToString("#,0");
	}

}
