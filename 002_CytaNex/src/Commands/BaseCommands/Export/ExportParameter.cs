/*
 * Holds the inputs of an export: an optional filter list, the output file name and whether the
 * export runs through the API or directly. ToString joins these values into one line for display.
 */
using CytaNex.Commands.BaseCommands.Export.Filter;
using CytaNex.Commands.General.Para;

namespace CytaNex.Commands.BaseCommands.Export
{
    public class ExportParameter : AParameter
    {
        public ExportParameter(ExportParameter pOther)
        {
            if(pOther == null)
            {
                return;
            }
            // A new list is built even when the source's Filter is null, so a copy always has a
            // list. The filter objects inside it are shared with the source.
            Filter = new ExportFilterList(pOther.Filter);
            OutputFilename = pOther.OutputFilename;
            UseAPI = pOther.UseAPI;            
        }

        /// <summary>
        /// Filter stays null with this constructor.
        /// </summary>
        public ExportParameter(string pOutputName)
        {
            OutputFilename = pOutputName;
        }

        public ExportParameter() : base()
        {
        }

        public ExportFilterList Filter
        {
            get;
            set;
        }

        public string OutputFilename
        {
            get;
            set;
        }

        public bool UseAPI
        {
            get;
            set;
        }
      
        /// <summary>
        /// Parts are joined without separators. With Filter null, OutputFilename "out.tar" and
        /// UseAPI true, the text is "Output file: out.tarAPI useage: active".
        /// </summary>
        public override string ToString()
        {
            string result = "";
            if (Filter != null)
            {
                result += "Filter: " + Filter?.ToString();
            }
            result += "Output file: " + OutputFilename;
            result += "API useage: ";
            if (UseAPI)
            {
                result += "active";
            }else
            {
                result += "direct";
            }
            return result;
        }
    }    
}
