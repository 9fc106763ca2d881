/*
 * Keeps an enabled flag, an error counter and a static map from codes to messages that the whole
 * process shares.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

public class
ErrorReporter
{
	public bool enabled;
	private SettingsPanel panel;
	public static Dictionary<int, string> ErrorMessages;
	private int errorCount;
}
