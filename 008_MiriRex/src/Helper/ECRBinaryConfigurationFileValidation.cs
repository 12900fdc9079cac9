/*
 * Records the outcome of up to three checks on one configuration file: whether it exists, whether
 * its length matches an expected size, and whether it could be interpreted. Callers run Validate
 * with an element count and the file, and report interpretation through SetInterpretationResult.
 * AllSuccess then combines the flags, so a check that never ran cannot fail the result.
 */
using System;
using System.IO;
using MiriRex.Enum;

namespace MiriRex.Helper {
    public class ECRBinaryConfigurationFileValidation {
        private MiriRex.Enum.SoftwareSwitches.SizeType SizeType { get; set; }
        private int SizePerElement { get; set; }
        private int StaticSize { get; set; }
        private bool NeccessaryFile { get; set; }
        /// <summary>
        /// some files (on a first sight) seem to be Configuration files but arent
        /// Do we want to get a message that the size does not match with the configuration Settings or not
        /// </summary>
        protected bool SizeCanBeChecked { get; set; }

        /// <summary>
        /// shows that the size calculation process has been finished
        /// </summary>
        public bool SizeValidated { get; set; }
        public bool SizeMatch { get; set; }
        public int SizeDifferenceToTargetSize { get; set; }

        public bool FileInterpreted { get; set; }
        public bool InterpretationSuccess { get; set; }

        public bool FileExistChecked { get; set; }
        public bool FileExistCheckedSuccess { get; set; }

        /// <summary>
        /// A check counts as failed only if it was run. For example, a file never interpreted but
        /// with matching size and an existing required file gives true.
        /// </summary>
        public bool AllSuccess {
            get {
                if (FileInterpreted && InterpretationSuccess == false)
                    return false;
                if (SizeValidated && SizeMatch == false)
                    return false;
                if (NeccessaryFile && FileExistChecked && FileExistCheckedSuccess == false)
                    return false;
                return true;
            }
        }
        
        public ECRBinaryConfigurationFileValidation(MiriRex.Enum.SoftwareSwitches.SizeType pType, int pSizePerElement, int pStaticSize, bool pNeccessaryFile, bool pSizeCanBeChecked = true) {
            SizeType = pType;
            SizePerElement = pSizePerElement;
            StaticSize = pStaticSize;
            NeccessaryFile = pNeccessaryFile;
            SizeCanBeChecked = pSizeCanBeChecked;
        }

        /// <summary>
        /// The size test runs only when FileExistCheckedSuccess is true. This class sets that flag
        /// only for files marked necessary, from FileInfo.Exists.
        /// </summary>
        public void Validate(int pElementCount, FileInfo pFile) {
            TestFileExistsIfNeccessary(pFile);
            if (FileExistCheckedSuccess == false)
                return;
            
            TestSize(pElementCount, pFile);
        }

        public void SetInterpretationResult(bool pSuccess) {
            InterpretationSuccess = pSuccess;
            FileInterpreted = true;
        }

        private void TestFileExistsIfNeccessary(FileInfo pFile) {
            FileExistChecked = true;
            if (NeccessaryFile)
                FileExistCheckedSuccess = pFile.Exists;
        }

        /// <summary>
        /// When SizeCanBeChecked is false, SizeValidated, SizeMatch and the difference keep their
        /// previous values.
        /// </summary>
        private void TestSize(int pElementCount, FileInfo pFile) {
            if (SizeCanBeChecked == false)
                return;
            
            SizeValidated = true;
            // For example, with StaticSize 10, SizePerElement 4 and 3 elements under VariableSize,
            // the target is 22. A 20-byte file then gives SizeMatch false and a difference of -2.
            // For any other size type the target stays 10.
            int targetSize = StaticSize;
            if (SizeType == Enum.SoftwareSwitches.SizeType.VariableSize) {
                targetSize += (pElementCount * SizePerElement);
            }

            SizeMatch = targetSize == pFile.Length;

            SizeDifferenceToTargetSize = (int)(pFile.Length) - targetSize;
        }

        public override string ToString() {
            return "AllOk:" + AllSuccess;
        }
    }
}
