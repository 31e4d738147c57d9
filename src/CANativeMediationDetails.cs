/*
 * Serializable settings for one native ad: its network, whether enabled, position, width and
 * height.
 */
using UnityEngine;
using System;

[Serializable]
public class CANativeMediationDetails
{
	public AdNetworkNameNative adType = AdNetworkNameNative.ADMOBNATIVEAD;
	public bool enabled;
	public NativeAdPosition position;
	public int width;
	public int height;
}
