/*
 * Splits a flat byte list into PlainTLV entries by stepping a counter through the tag, length and
 * value positions, one loop pass each. An entry whose tag equals pContainerTag is added first; its
 * value bytes are then converted recursively with one-byte lengths, so its children follow it in
 * the same flat list. Only the first entry of a call may have a two-byte length.
 */
using CytaNex.Helper.ByteList;

namespace CytaNex.LogMessages.TLV.Plain
{
    public static class ByteList2PlainTLVConverter
    {
        public static PlainTLVList Convert(ByteList pList,int lengthBytesFirstElement = 1, byte pContainerTag = 0x30)
        {
            PlainTLVList lretVal = new PlainTLVList();
            PlainTLV lCurrent = new PlainTLV {PlainBytes = new ByteList()};
            bool lFirst = true;
            // k counts positions within the current entry: k % 3 is 0 for the tag, 1 for the
            // length and 2 for the first value byte.
            int k = 0;
            for (int i = 0; i < pList.Count; i++)
            {
                byte lByte = pList[i];
                lCurrent.PlainBytes.Add(lByte);
                if (k % 3 == 0)
                {
                    lCurrent.Tag = lByte;
                }
                else if (k % 3 == 1)
                {
                    // Only the first element may use a two-byte length, read unsigned, so up to
                    // 65535. Any width other than 1 or 2 leaves the length at 0.
                    if (lFirst && lengthBytesFirstElement != 1)
                    {
                        if(lengthBytesFirstElement == 2)
                        {
                            lCurrent.Length = (ushort)pList.GetRangeAsInt16(i);
                        }                        
                    }
                    else
                    {
                        lCurrent.Length = lByte;
                    }
                }
                else if (k % 3 == 2)
                {
                    if (lCurrent.Tag == pContainerTag)
                    {
                        lretVal.Add(lCurrent);
                        if (lFirst)
                        {
                            i++;
                        }
                        var lSubTLV = Convert(pList.GetBytesByOffset(i, lCurrent.Length),1 ,pContainerTag);
                        lretVal.AddRange(lSubTLV);
                    }
                    else
                    {
                        lCurrent.Value = pList.GetBytesByOffset(i, lCurrent.Length);
                        lretVal.Add(lCurrent);
                    }

                    // Jumps past the value, and the loop's own increment then puts i on the next
                    // tag. For 04 02 AA BB 02 01 05 the value starts at i = 2; i becomes 3, then
                    // 4, where tag 02 is read. For a container the jump also steps over the
                    // children the recursive call already converted.
                    i += lCurrent.Length - 1;
                    lCurrent = new PlainTLV { PlainBytes = new ByteList() };
                    // lFirst is cleared after the first entry, so every later length is read as
                    // one byte.
                    lFirst = false;
                    
                }
                k++;
            }
            return lretVal;
        }
    }
}
