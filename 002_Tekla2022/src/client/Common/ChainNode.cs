// 链表节点
internal sealed class ChainNode
{
    // 节点数据
    public Point2D Payload;
    // 下一个节点
    public ChainNode Next;
    // 节点索引
    public int Index = -1;
}
