/*
 * Holds one club's raw tuning values on a Unity component and names which club it is from the
 * object's name. GolfClub reads these fields and applies its own scaling. Power and spin are
 * therefore in raw units here.
 */
using System;
using UnityEngine;

public class GolfClubParam : MonoBehaviour
{
	public float loft;
	public float niceShotRange;
	public float niceShotRangeOnBunker;
	public float power;
	public float spin;
	public ShotDistanceClubInfo shotDistanceClubInfo;
	public float powerReflectionRatio;
	public float highCurveReflectionRatio;
	public float lowCurveReflectionRatio;
	public float sideCurveReflectionRatio;
	
	/// <summary>
	/// Matches the object name exactly and with case. A renamed or duplicated object, such as "W1
	/// (1)", does not match and throws below.
	/// </summary>
	public GolfClubEnum GetClubEnum()
	{
		switch (this.name) {
		case "W1":
		{
			return GolfClubEnum.Wood1;
		}
		case "W2":
		{
			return GolfClubEnum.Wood2;
		}
		case "W3":
		{
			return GolfClubEnum.Wood3;
		}
		case "I2":
		{
			return GolfClubEnum.Iron2;
		}
		case "I3":
		{
			return GolfClubEnum.Iron3;
		}
		case "I4":
		{
			return GolfClubEnum.Iron4;
		}
		case "I5":
		{
			return GolfClubEnum.Iron5;
		}
		case "I6":
		{
			return GolfClubEnum.Iron6;
		}
		case "I7":
		{
			return GolfClubEnum.Iron7;
		}
		case "I8":
		{
			return GolfClubEnum.Iron8;
		}
		case "I9":
		{
			return GolfClubEnum.Iron9;
		}
		case "PW":
		{
			return GolfClubEnum.PitchingWedge;
		}
		case "SW":
		{
			return GolfClubEnum.SandWedge;
		}
		case "PT":
		{
			return GolfClubEnum.Putter;
		}
		}
		throw new Exception("Unexpected golf club name");
	}
}
