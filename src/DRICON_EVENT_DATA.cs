/// <summary>
/// A row of the distance challenge's event master: announced, held from start to end, then shown
/// until it expires, as the events are.
/// </summary>
[System.Serializable]
public class DRICON_EVENT_DATA : EVENT_DATA
{
}
