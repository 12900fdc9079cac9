/*
 * Maps ATSE models to view models: only BribelixTSE (aliased as SwissbitTSE) is supported, and any
 * other type throws NotSupportedException; GetAll wraps the detector's results in a TSEListVM.
 */
using System;
using CytaNex.TSE;
using BribeLix;
using SwissbitTSE = BribeLix.BribelixTSE;
using BribeLix.Helper;

namespace TSE_GUICommon.SpecificTSE
{
    public static class TSEVMFactory
    {
        public static ATSEVM ToVM(ATSE pTse)
        {
            if (pTse is SwissbitTSE)
            {
                return new Swissbit.SwissbitTSEVM(pTse as SwissbitTSE);
            }

            throw new NotSupportedException("Unsupported TSE type");
        }

        public static TSEListVM GetAll()
        {
            return new TSEListVM(SwissbitTSEDetector.Detect());
        }
    }
}
