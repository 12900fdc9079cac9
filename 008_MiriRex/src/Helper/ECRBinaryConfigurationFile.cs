/*
 * Reads a binary configuration file through the base class's byte and bit pointers, taking the
 * element count from its leading bytes. It passes that count and the file to a validation object,
 * which also records whether interpretation succeeded. Reading ElementCount resets the byte
 * pointer to 0, so set the position again afterwards with SetPointer.
 */
using MiriRex.Enum.SoftwareSwitches;
using MiriRex.Helper;

namespace MiriRex.Helper
{
    public class ECRBinaryConfigurationFile : ECRBinaryFile
    {
        public ECRBinaryConfigurationFile() : base() { }
        public ECRBinaryConfigurationFile(string pFileName, bool pOverwrite = false) : base(pFileName, pOverwrite) { }

        public ECRConfigurationFileType Type { get; set; }
        public ECRBinaryConfigurationFileValidation Validation { get; set; }

        public int ElementNumberBytes { get; set; }

        public int ElementCount
        {
            get
            {
                // Moves the shared pointer to the start, so any earlier read position is lost.
                SetBytePointerPosition(0);
                int anzahlElemente; 
                if (ElementNumberBytes > 1)
                    anzahlElemente = (int)ReadBytesAsNumber(ElementNumberBytes, DataFormat.HexNumber, true);
                else
                    anzahlElemente = (int)ReadBytesAsNumber(ElementNumberBytes, DataFormat.HexNumber, false);
                return anzahlElemente;
            }
        }

        public void Validate()
        {
            Validation.Validate(ElementCount, File);
        }

        public void SetInterpretationResult(bool pSuccess)
        {
            Validation.InterpretationSuccess = pSuccess;
            Validation.FileInterpreted = true;
        }

        public bool HasMoreBytes(int pMoreBytes)
        {
            // Example: Count 10, pointer 8, asking for 2 gives 10 > 9, which is true.
            return Content.Count > BytePointer - 1 + pMoreBytes;
        }

        public override string ToString()
        {
            return Type.ToString() + " => " + Validation.AllSuccess.ToString();
        }

        public void SetPointer(int pBytePointer, int pBitPointer = 0)
        {
            SetBytePointerPosition(pBytePointer);
            SetBitPointer(pBitPointer);
        }

        public void AddByteToEnd()
        {
            // FileInfo caches Length, so it is reloaded first; otherwise appends made since the
            // last refresh would be overwritten.
            RefreshFileInfo();
            BytePointer = (int)File.Length;
            AddEmptyByte();
            WriteFile();
        }

        private void RefreshFileInfo()
        {
            if (File != null)
                File = new System.IO.FileInfo(File.FullName);
        }
    }
}
