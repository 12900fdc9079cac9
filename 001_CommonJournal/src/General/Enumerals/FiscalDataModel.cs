namespace Common_Journal.General.Enumerals
{
    /// <summary>
    /// Journal and security data formats. Unknown is 0 and so is the default.
    /// </summary>
    public enum FiscalDataModel
    {
        Unknown,
        // Legacy Journal v1
        IDEA,
        IXNOVIK,
        EJALL,
        // Journal /Taxonomie
        StandardJournal,
        Taxonomie,
        //Journal / AKO
        AKO,
        //Journal / BSI-TAr
        BSITar,
        DSFinVK,


        // Security
        SwissbitTSE,
        SecurityStandardJournal,

        AudiconAKODK,
        Insika,
        InsikaDebug,
        Sam4POSJournal,

        // Names the DALNETEC parts use for the models above: the register journals they load,
        // the standard journal and the DSFinV-K export of a register's journal.
        EAM = EJALL,
        UserPasswords = IXNOVIK,
        DataModel4 = StandardJournal,
        MDMGSECRJournal = DSFinVK
    } 
}
