/// <summary>Makes the objects a segment file is read into.</summary>
public class SegmentFactory
{
    private static SegmentFactory instance;
    public static SegmentFactory Instance { get { return instance ?? (instance = new SegmentFactory()); } }

    public Segment CreateSegment() { return new Segment(); }
    public TrackChunk CreateChunk() { return new TrackChunk(); }
}
