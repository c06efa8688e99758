using System.Collections.Generic;

/// <summary>
/// Server response wrapper (see FinalServerResponse).
/// </summary>
public class respons
{
	private Dictionary<string, string> _Response;

	public Dictionary<string, string> Response {
		set {
			this._Response = value;
		}
		get {
			return this._Response;
		}
	}
}
