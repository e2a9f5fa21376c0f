/*
 * Reads binary data either at the current position (record, flag, bool, double) or by index
 * (doubles, entries, chars, ranges, point groups); the TryRead methods report success through
 * their return value, and Skip and Reset are also offered.
 */
using System.Collections.Generic;

internal interface IBinaryReader {
    ComparisonOp ReadRecord();

    bool ReadFlag();

    bool ReadBool();

    double ReadDouble();

    double ReadDoubleAt(uint index);

    BoundingBox2 ReadEntry(uint index);

    char ReadChar(uint index);

    uint GetCharIndex(char value);

    double ReadRange(uint start, uint end);

    double ReadValueAt(uint index);

    List<List<Vector2D>> ReadGroups(uint index);

    bool TryRead(PathText path, bool flag, out string value);

    bool TryReadByName(string name, out string value);

    void ReadInto(uint index, int[] values);

    uint Skip(uint count);

    void Reset();
}
