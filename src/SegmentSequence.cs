/// <summary>A segment generator laid out as chunks per track (chunks[track][n]).</summary>
public class SegmentSequence
{
    public TrackChunk[][] chunks = new TrackChunk[0][];
    public bool isForceVerticalY;
}
