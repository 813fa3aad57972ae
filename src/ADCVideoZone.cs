/*
 * Pairs a zone id string with its ADCVideoZoneType, both set together through the constructor.
 */
using UnityEngine;

public class ADCVideoZone 
{
	public ADCVideoZoneType zoneType;
	public string zoneId = string.Empty;
	
	public ADCVideoZone(string newZoneId, ADCVideoZoneType newVideoZoneType)
	{
		zoneId = newZoneId;
		zoneType = newVideoZoneType;
	}
}
