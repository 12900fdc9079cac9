/*
 * Abstract contract that maps raw P1/P2 bytes, or an existing classification, to a resolved
 * RecordClassification.
 */
namespace Common_Journal.JournalModels.P1P2BasedModel.Record.P1P2Resolver
{
    public abstract class AP1P2Resolver
    {
        public abstract RecordClassification Resolve(RecordClassification pCode);

        public abstract RecordClassification Resolve(byte pP1, byte pP2);
    }
}
