using System;

/// <summary>
/// A row of the event master: announced, held from start to end, then shown until it expires.
/// </summary>
[Serializable]
public class EVENT_DATA
{
	public int code;
	public string announce_at;
	public string start_at;
	public string end_at;
	public string expire_at;

	public DateTime EventAnnounceAt { get { return DateTime.Parse(announce_at); } }
	public DateTime EventStartAt { get { return DateTime.Parse(start_at); } }
	public DateTime EventEndAt { get { return DateTime.Parse(end_at); } }
	public DateTime EventExpireAt { get { return DateTime.Parse(expire_at); } }

	public string banner_image;

	public string EventBanner { get { return banner_image; } }
}
