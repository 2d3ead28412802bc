/*
 * Logs Amazon's billing answers and passes the outcome of a purchase to GoogleIABEventListener,
 * subscribing in OnEnable and unsubscribing in OnDisable, so answers reach it only while the
 * component is enabled. A successful purchase adds the save-me pack through SaveMeBought; a failed
 * one only hides the loading message through SaveMeNotBought.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Listens for Amazon's billing answers on a Kindle; a purchase ends as Google's does.
/// </summary>
public class AmazonIAPEventListener : MonoBehaviour {

	void OnEnable()
	{
		AmazonIAPManager.itemDataRequestFinishedEvent += itemDataRequestFinishedEvent;
		AmazonIAPManager.purchaseSuccessfulEvent += purchaseSuccessfulEvent;
		AmazonIAPManager.purchaseFailedEvent += purchaseFailedEvent;
	}
	
	
	void OnDisable()
	{
		AmazonIAPManager.itemDataRequestFinishedEvent -= itemDataRequestFinishedEvent;
		AmazonIAPManager.purchaseSuccessfulEvent -= purchaseSuccessfulEvent;
		AmazonIAPManager.purchaseFailedEvent -= purchaseFailedEvent;
	}
	
	
	void itemDataRequestFinishedEvent( List<string> items )
	{
		Debug.Log( "itemDataRequestFinishedEvent: " + string.Join(", ", items.ToArray()) );
	}
	
	
	void purchaseSuccessfulEvent( string sku )
	{
		Debug.Log( "purchaseSuccessfulEvent: " + sku );
		// The sku is not checked, so any successful Amazon purchase counts as the five-save-me
		// pack.
		GoogleIABEventListener.SaveMeBought();
	}
	
	
	void purchaseFailedEvent( string error )
	{
		Debug.Log( "purchaseFailedEvent: " + error );
		GoogleIABEventListener.SaveMeNotBought();
	}
}
