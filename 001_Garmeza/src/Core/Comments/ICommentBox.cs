/// <summary>
/// Opens the comment box, either showing a comment by id or adding one.
/// </summary>
internal interface ICommentBox {
    void BoxCommentShow(LongId id);

    void BoxCommentAdd();
}
