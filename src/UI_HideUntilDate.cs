/*
 * Keeps the object active only once the local date reaches the given day; Start runs once, so the
 * date is not checked again later.
 */
using UnityEngine;
using System;

public class UI_HideUntilDate : MonoBehaviour {
	public int day;
	public int month;
	public int year;
	// Use this for initialization
	void Start () {
		DateTime targetDate = new DateTime(year,month,day);
		gameObject.SetActive(isDatePassed(targetDate));
	}
	
	private bool isDatePassed(DateTime targetDate){
		if (DateTime.Today >= targetDate){
			return true;
		}else{
			return false;
		}
	}
}
