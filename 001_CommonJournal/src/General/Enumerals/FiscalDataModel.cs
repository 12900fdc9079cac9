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

        // Other names the DALNETEC parts use for models above (DatamodelFactory.ModelOf): the
        // standard journal, the DSFinV-K export of a register's journal and the register
        // journals they load.
        DataModel4,
        MDMGSECRJournal,
        EAM,
        UserPasswords
    } 
}
