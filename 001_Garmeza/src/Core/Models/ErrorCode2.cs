/// <summary>
/// Named numeric error codes; most are negative, and two are positive.
/// </summary>
internal enum ErrorCode2 {
    FaultyOrNoTextureMesh = -101,
    OutOfMemoryException = -102,
    Timeout = -124,
    MissingDll = -1073741515,
    ExportAborted = -1073740791,
    PasswordProtection = 401,
    AesDescription = 4221,
    AccessViolation = -1073741819,
}
