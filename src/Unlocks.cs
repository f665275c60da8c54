/*
 * Stores every unlock as an int flag in PlayerPrefs under the key prefixed with "Unlocks", which
 * reads as true when positive. Named static properties wrap getUnlock and setUnlock, and setUnlock
 * refuses writes for keys that isUnlockAvailable rejects. Ship flags are reached by ship type
 * through ShipIsUnlocked and SetShipUnlocked. Counting unlocked ships has a side effect: at three
 * or more it records first-time metrics and sets BlackZeroInvades and ScoutShipInterior, and the
 * getters of those two run that count first.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Globalization;

public class Unlocks {
	
	static Dictionary<string, int> ee = null;
	
	/* Keys for use in Unlock setter and getter parameters */
	public static bool PremierePass{
		get{ 
			return getUnlock("PremierePass");
		} 
		set{
			setUnlock("PremierePass",value);
		}
	}
	
	public static bool PhotoFilters {
		get{ 
			return getUnlock("PhotoFilters");
		} 
		set{            
			setUnlock("PhotoFilters",value);
		}
	}
	
	public static bool PhotoEffects {
		get{ 
			return getUnlock("PhotoEffects");
		} 
		set{            
			setUnlock("PhotoEffects",value);
		}
	}
	
	public static bool ScoutShipInterior {
		get{ 
			// Called for its side effect of granting this flag at three ships; the result is
			// ignored and the count runs again below.
			NumberOfShipsUnlocked();
			
			Debug.Log("CHECKING UNLOCK KKKKKKKKK " + getUnlock("ScoutShipInterior"));
			// True when the flag is stored or at least three ships are unlocked, even if setUnlock
			// refused the stored write.
			return (getUnlock("ScoutShipInterior")) || (NumberOfShipsUnlocked() >= 3);
		}

		set{            
			setUnlock("ScoutShipInterior",value);
		}
	}
	
	/// <summary>
	/// Maps a ship type to its flag; None and any type without a case return false.
	/// </summary>
	public static bool ShipIsUnlocked(ShipController.MOSShip theShipType)
	{
		switch(theShipType)
		{
			case ShipController.MOSShip.BlackZero:
				return Ships_BlackZero;
			case ShipController.MOSShip.ScoutShip:
				return Ships_ScoutShip;
			case ShipController.MOSShip.StarCraft:
				return Ships_StarCraft;
			case ShipController.MOSShip.DropShip:
				return Ships_DropShip;
			case ShipController.MOSShip.Scarab:
				return Ships_Scarab;
			case ShipController.MOSShip.Hammerhead:
				return Ships_Hammerhead;
			case ShipController.MOSShip.ZodAttack:
				return Ships_ZodAttack;
		}
		
		return false;
	}
	
	public static void SetShipUnlocked(ShipController.MOSShip theShipType, bool unlocked)
	{
		switch(theShipType)
		{
			case ShipController.MOSShip.BlackZero:
				Ships_BlackZero = unlocked;
				break;
			case ShipController.MOSShip.ScoutShip:
				Ships_ScoutShip = unlocked;
				break;
			case ShipController.MOSShip.StarCraft:
				Ships_StarCraft = unlocked;
				break;
			case ShipController.MOSShip.DropShip:
				Ships_DropShip = unlocked;
				break;
			case ShipController.MOSShip.Scarab:
				Ships_Scarab = unlocked;
				break;
			case ShipController.MOSShip.Hammerhead:
				Ships_Hammerhead = unlocked;
				break;
			case ShipController.MOSShip.ZodAttack:
				Ships_ZodAttack = unlocked;
				break;
		}
	}
	
	public static int NumberOfShipsUnlocked()
	{
		int shipsUnlocked = 0;
		
		// Enum.GetValues covers every MOSShip value, so a new ship type counts only once it has a
		// case in ShipIsUnlocked.
		Array _shipTypesArray = Enum.GetValues(typeof(ShipController.MOSShip));
		foreach(ShipController.MOSShip shipType in _shipTypesArray)
		{
			if (shipType == ShipController.MOSShip.None){
				continue;
			}
			
			if(ShipIsUnlocked(shipType))
				shipsUnlocked++;
		}
		
		// Each metric fires only while its flag is unset, so it is normally reported once, and the
		// writes below repeat on every later count; a refused ScoutShipInterior write lets its
		// metric fire again.
		if (shipsUnlocked >= 3){
			if (!getUnlock("BlackZeroInvades")){
				Metrics.Event("Unlock_BlackZeroInvades");	
			}
			if (!getUnlock("ScoutShipInterior")){
				Metrics.Event("Unlock_ScoutShipInterior");
			}
			
			BlackZeroInvades = true;
			ScoutShipInterior = true;
		}
		
		Debug.Log("NumberOfShipsUnlocked() -> " + shipsUnlocked);
		
		return shipsUnlocked;
	}
	
	public static bool BlackZeroInvades {
		get{ 
			// Counting first can set this flag before it is read.
			NumberOfShipsUnlocked();
			return getUnlock("BlackZeroInvades");
		} 
		set{            
			setUnlock("BlackZeroInvades",value);
		}
	}
	
	public static bool Ships_BlackZero
	{
		get { return getUnlock("Ships_BlackZero"); }
		set { setUnlock("Ships_BlackZero", value); }
	}
	
	public static bool Ships_ScoutShip
	{
		get { return getUnlock("Ships_ScoutShip"); }
		set { setUnlock("Ships_ScoutShip", value); }
	}
	
	public static bool Ships_StarCraft
	{
		get { return getUnlock("Ships_StarCraft"); }
		set { setUnlock("Ships_StarCraft", value); }
	}
	
	public static bool Ships_DropShip
	{
		get { return getUnlock("Ships_DropShip"); }
		set { setUnlock("Ships_DropShip", value); }
	}
	
	public static bool Ships_Scarab
	{
		get { return getUnlock("Ships_Scarab"); }
		set { setUnlock("Ships_Scarab", value); }
	}
	
	public static bool Ships_Hammerhead
	{
		get { return getUnlock("Ships_Hammerhead"); }
		set { setUnlock("Ships_Hammerhead", value); }
	}
	
	public static bool Ships_ZodAttack
	{
		get { return getUnlock("Ships_ZodAttack"); }
		set { setUnlock("Ships_ZodAttack", value); }
	}
	
	public static bool ScoutShip {
		get{ 
			return getUnlock("ScoutShip");
		} 
		set{            
			setUnlock("ScoutShip",value);
		}
	}
	
	/// <summary>
	/// Same result as the ScoutShipInterior getter, including its ship count and side effects.
	/// </summary>
	public static bool isAllGeofenceUnlocked() {
		return ScoutShipInterior;
	}
	
	/*
	 * Convenience method.
	 * 
	 * Retrieve a boolean for the provided key in Unlocks.
	 * 
	 * @param key	key used to retrieve the boolean value
	 * 
	 * @returns	value of the key
	 * */
	public static bool getUnlock(string key) {
		// Missing keys default to 0, so any key that was never set reads as locked.
		if(PlayerPrefs.GetInt("Unlocks" + key, 0) > 0) {
			return true;
		}
		return false;
	}
	
	/*
	 * Convenience method.
	 * 
	 * Set a key to a boolean value, unlocking or locking content and features.
	 * 
	 * @param key	key used to identify the player preference.
	 * @param isUnlocked	boolean value to save in Unlocks under key
	 * */
	public static void setUnlock(string key, bool isUnlocked) {
		// A refused write leaves the stored value unchanged and only logs a warning.
		if(!isUnlockAvailable(key)) {
			Debug.LogWarning("Date for unlock " + key + " has not passed yet, not unlocking.");
			return;
		}

		if(isUnlocked) {
			PlayerPrefs.SetInt("Unlocks" + key, 1);
		} else {
			PlayerPrefs.SetInt("Unlocks" + key, 0);
		}
		// Flushes PlayerPrefs on every accepted write.
		PlayerPrefs.Save();
	}
	
	/*
	 * Convenience method.
	 * 
	 * Check if Unlocks are available by comparing them to the date available.
	 * */
	public static bool isUnlockAvailable(string key) {
		// Only ScoutShipInterior is gated on its date having passed; every other key, listed or
		// not, is available.
		switch(key) {
		case "PhotoFilters": return true;
		case "Ships" : return true;
		case "ScoutShipInterior" : return isDatePassed(DateTime.Parse("June 14, 2013", CultureInfo.InvariantCulture));
		case "PremierePass": return true;
		}
		return true;
	}
	
	private static bool isDatePassed(DateTime targetDate) {
		Debug.Log("Checking date: " + targetDate.Date.ToString());
		DateTime date = System.DateTime.Now;
		// Compares calendar days of local time, so the target day itself counts as passed.
		if(date.Date < targetDate.Date) {
			return false;
		}
		return true;
	}
}
