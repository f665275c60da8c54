using UnityEngine;
using System;

/// <summary>
/// Shows one ship of the ships scene at a time and hands its animation to the activate button. At
/// start it selects the ship that the menu saved under "ActiveShip", as a tap on its button would.
/// </summary>
public class ShipController : MonoBehaviour {
	
	public enum MOSShip { None, BlackZero, ScoutShip, StarCraft, DropShip, Scarab, Hammerhead, ZodAttack };
	
	/// <summary>
	/// One model per ship, in the enum's order after None.
	/// </summary>
	public GameObject[] ships;
	/// <summary>
	/// One select button per ship, in the same order as ships.
	/// </summary>
	public ShipSelectButton[] selectButtons;
	public ShipsActivateButton activateButton;
	
	void Start() {
		string saved = PlayerPrefs.GetString("ActiveShip", "");
		if(saved != "")
			selectButtons[(int)Enum.Parse(typeof(MOSShip), saved) - 1].ForcePress();
	}
	
	public void SwitchShip(MOSShip ship) {
		for(int i = 0; i < ships.Length; i++)
			ships[i].SetActive(i == (int)ship - 1);
		
		if(ship != MOSShip.None)
			activateButton.shipAnimation = ships[(int)ship - 1].animation;
	}
}
