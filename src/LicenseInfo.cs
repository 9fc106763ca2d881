/*
 * Serializable license record with owner name and e-mail, expiry and build cut-off dates, user
 * bytes, running time and a LicenseStatus.
 */
using System;

[Serializable]
public class
LicenseInfo
{
	public string UserName;
	public DateTime Expires;
	public string EMail;
	public DateTime MaxBuild;
	public byte[] UserData;
	public int RunningTime;
	public LicenseStatus State;
}
