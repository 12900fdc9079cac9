namespace Common_Journal.General.Enumerals
{
    /// <summary>
    /// Cash register device models. Unknown is 0 and so is the default.
    /// </summary>
    public enum ECRModel
    {
        Unknown,
        ECR120,
        ECR220,
        ECR1880,
        ECR1280,
        ECR1810,
        ER900,
        ER230,
        ER5215,
        ER5240,
        ER5200,
        ER430,
        ER390,
        ER380,
        ER280,
        NR5x,
        NR420,
        Sam4POS,
        MDPOS,
        ER100,
        ER100SE,
        ER110,
        ER110SE,
        ER200,
        ER300,
        ER350,
        ER350SE,
        ER525,
        ER550,
        ER750,
        ER800
    }
}
