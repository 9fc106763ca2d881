/*
 * Each failure state is its own bit and Success is zero, so states can be combined: DateExpired
 * together with BadHwid gives 40.
 */
using System;

[Serializable]
public enum
LicenseStatus
{
	MaxBuildExpired = 64,
	BadHwid = 32,
	RunningTimeOver = 16,
	Success = 0,
	Corrupted = 1,
	DateExpired = 8,
	Blacklisted = 4,
	Invalid = 2
}
