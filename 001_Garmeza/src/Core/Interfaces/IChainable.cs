/// <summary>
/// Named chain link that can attach a next link and detect the chain end.
/// </summary>
internal interface IChainable {
    string GetChainName();

    IChainable Chain(IChainable next);

    bool IsChainEnd();
}
