using UnityEngine;

/// <summary>Keeps the generator a road was built from, for the editor's keyframe layout.</summary>
public class SegmentGeneratorEditorBehavior : MonoBehaviour
{
    public object segmentGenerator;
}
