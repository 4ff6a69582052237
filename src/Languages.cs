/// <summary>
/// Language list numbered by declaration order from EN at 0, so inserting a member shifts every
/// later value.
/// </summary>
public enum Languages{
    EN,
    RU,
    UR,
    AR,
    ZH,
    DE,
    DA,
    ES,
    FI,
    FR,
    ID,
    HE,
    HI,
    IT,
    JA,
    KO,
    MS,
    NL,
    FL,
    PL,
    PT,
    RO,
    SV,
    TH,
    TR,
    UK,
    VI
}
