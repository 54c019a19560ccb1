/*
 * One redeem-code row parsed by SettingBiaoDan; cishu counts uses in memory and starts at 0.
 */
using System;
using System.Collections;
using WelroTro;

public class SettingBiao {

	public int  	 	ID;
	public string  	    Number;
	public int			Only;
	public int		    Type;
	public int		    Exchangereward;
	public int		    Exchangeparameter;
	public int			cishu;

	public ArrayList    SilpDays;

}
