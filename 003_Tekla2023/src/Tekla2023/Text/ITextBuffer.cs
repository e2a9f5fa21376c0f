/*
 * Index-based reads and writes over text layout data. All positions are uint, so a negative index
 * cannot be passed. The two TryFormat overloads report success as a bool and return the result
 * through an out parameter.
 */
using System.Collections.Generic;

internal interface ITextBuffer
{
    ComparisonKind GetHeader();
    bool IsEmpty();
    bool IsDirty();
    double GetLineHeight();
    double GetValueAt(uint index);
    BoundingBox GetRowAt(uint index);
    char GetCharAt(uint index);
    uint GetCodeFor(char character);
    double GetAreaAt(uint first, uint second);
    double GetWidthAt(uint index);
    List<List<Point2D>> GetGroupsAt(uint index);
    bool TryFormat(TextStyle style, bool strict, out string result);
    bool TryFormat(string text, out string result);
    void SetValues(uint index, int[] values);
    uint GetIndexFor(uint index);
    void Reset();
}
