// Stand-in for the UniWebView plugin's message: a link from the page split into scheme, path and arguments.
using System;
using System.Collections.Generic;

public class UniWebViewMessage
{
	public readonly string rawMessage;
	public readonly string scheme;
	public readonly string path;
	public readonly Dictionary<string, string> args = new Dictionary<string, string>();

	public UniWebViewMessage(string rawMessage)
	{
		this.rawMessage = rawMessage;
		string rest = rawMessage;
		int at = rest.IndexOf("://", StringComparison.Ordinal);
		if (at >= 0)
		{
			scheme = rest.Substring(0, at);
			rest = rest.Substring(at + 3);
		}
		int query = rest.IndexOf('?');
		path = Uri.UnescapeDataString(query < 0 ? rest : rest.Substring(0, query));
		if (query < 0)
		{
			return;
		}
		foreach (string pair in rest.Substring(query + 1).Split('&'))
		{
			int eq = pair.IndexOf('=');
			if (eq > 0)
			{
				args[Uri.UnescapeDataString(pair.Substring(0, eq))] = Uri.UnescapeDataString(pair.Substring(eq + 1));
			}
		}
	}
}
