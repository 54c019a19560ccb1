/*
 * Plain holder of four public integer fields describing one payment.
 */
using UnityEngine;

public class PayData{
	public int PlayID;
	public int ItemID;
	public int Num;
	public int Amount;
}
