/*
 * Keeps the DataSet that describes a data export's tables for its index.xml, and moves it between
 * an in-memory model, an existing index.xml and a newly written file. One constructor builds
 * DataSet from a model: GenerateGeneralInformation replaces DataSet with a fresh one holding
 * version, supplier and an empty Media, and SetByModel then adds each model table's TableMetadata
 * to it. The other constructor parses an existing index.xml, element by element, into the same
 * DataSet shape. Write copies the gdpdu DTD into the target folder and then serializes DataSet to
 * index.xml with a doctype that points at that copy. DataSet must therefore be non-null before
 * Write is called.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Metadata.DataSet;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Metadata.DataSet.Media;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Metadata.DataSet.Media.Table;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Helper;
using Common_Journal.JournalModels.General.DataModel;
using JetBrains.Annotations;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Metadata
{
    /// <summary>
    /// Die Index.xml im Haupt-Verzeichnis beschreibt, welche Datenquellen bereitstehen und enthält Angaben wie Trennzeichen, 
    /// Datumsformatangaben usw.
    /// </summary>
    [Serializable]
    public class MetadataIndexFile
    {
        /// <summary>
        /// Erstellt ein neues MetadataIndex-Files über das IDEADescriptionStandardModel. Dies wird verwendet, sobald die aktuelle Version des 
        /// JournalModels genutzt werden soll.
        /// </summary>
        /// <param name="pModel">Das Model aus welchem die Regeln und das Mapping der Daten extrahiert werden</param>
        public MetadataIndexFile([NotNull] AIDEADescriptionModel pModel)
        {
            // If the model is null, SetByModel returns at once and DataSet stays null. AsFileInfo
            // is never set on this path, so it stays null for model-built instances and only the
            // file constructor fills it.
            SetByModel(pModel);
        }

        /// <summary>
        /// Erstellt eine neue Metadaten-XML Datei über eine vorhandene XML-Datei. Dies wird verwendet, wenn eine ältere Version des Model genutzt werden soll.
        /// </summary>
        /// <param name="pIndexFile">Die bereits vorhandene XML-Datei</param>
        public MetadataIndexFile([CanBeNull] FileInfo pIndexFile)
        {
            // AsFileInfo is assigned before parsing, so it keeps the given FileInfo (including
            // null) even when SetByFiles returns early or throws partway through.
            AsFileInfo = pIndexFile;
            // With a null FileInfo nothing is parsed and DataSet stays null. A missing or
            // malformed file makes XmlDocument.Load throw out of the constructor, because no
            // exception is caught on this path.
            SetByFiles(pIndexFile);
        }

        /// <summary>
        /// Gets or sets as file info.
        /// </summary>
        /// <value>As file info.</value>
        public FileInfo AsFileInfo { get; set; }

        /// <summary>
        /// Liest das DataSet aus einer vorhandenen Index-XML-Datei ein.
        /// </summary>
        /// <param name="pIndexFile">Die vorhandene Index-XML-Datei.</param>
        private void SetByFiles(FileInfo pIndexFile)
        {
            // A null file leaves DataSet untouched, which on the constructor path means null.
            // Callers must check DataSet before calling Write.
            if (pIndexFile == null) return;

	        // XmlDocument loads the whole file into memory. Every later lookup is an XPath query
	        // against that in-memory tree, and the file itself is not read again.
	        XmlDocument doc = new XmlDocument();
			// Load throws for a missing file or for XML that is not well formed. Because the
			// DOCTYPE written by Write names the DTD by a relative path, loading looks for
			// gdpdu-01-09-2004.dtd next to the index file.
			doc.Load(pIndexFile.FullName);
	        // Without a root element the method returns before DataSet is created, so DataSet
	        // keeps its earlier value.
	        if (doc.DocumentElement == null) return;

			// DataSet is created as soon as a root element exists. A document whose root is not
			// named DataSet therefore still yields an empty DataSet, with every member left at its
			// constructor default.
			DataSet = new DataSet.DataSet();
            
            // The leading slash makes this an absolute XPath that is evaluated from the document
            // root, so it matches only when the root element itself is DataSet. Unprefixed names
            // in these queries match only elements that are in no namespace.
            var rootNode = doc.DocumentElement.SelectSingleNode("/DataSet");
            if (rootNode != null)
            {
                // Each optional child is copied only when present. A missing Version element
                // leaves DataSet.Version at whatever the DataSet constructor sets.
                var versionNode = rootNode.SelectSingleNode("Version");
                if (versionNode != null)
                {
                    // InnerText joins the text of all descendant nodes, so a Version element with
                    // nested markup would be flattened into a single string.
                    DataSet.Version = versionNode.InnerText;
                }
                // DataSupplier is filled only when its element exists. Otherwise
                // DataSet.DataSupplier keeps its constructor value.
                var dataSupplierNode = rootNode.SelectSingleNode("DataSupplier");
                if (dataSupplierNode != null)
                {
                    // The supplier object is created only if the DataSet constructor did not
                    // already provide one. Its three fields are then filled from whichever of
                    // Name, Comment and Location are present.
                    if (DataSet.DataSupplier == null)
                    {
                        DataSet.DataSupplier= new DataSupplier();
                    }

                    // Name, Comment and Location are independent and optional. A supplier element
                    // with only a Name leaves Comment and Location at their defaults.
                    var dataSupplierNameNode = dataSupplierNode.SelectSingleNode("Name");
                    if (dataSupplierNameNode != null)
                    {
                        DataSet.DataSupplier.Name = dataSupplierNameNode.InnerText;
                    }
                    var dataSupplierCommentNode = dataSupplierNode.SelectSingleNode("Comment");
                    if (dataSupplierCommentNode != null)
                    {
                        DataSet.DataSupplier.Comment = dataSupplierCommentNode.InnerText;
                    }
                    var dataSupplierLocationNode = dataSupplierNode.SelectSingleNode("Location");
                    if (dataSupplierLocationNode != null)
                    {
                        DataSet.DataSupplier.Location = dataSupplierLocationNode.InnerText;
                    }
                }
                // Media is replaced by a fresh instance whenever the element exists, and only its
                // Table children are read. A Name element under Media is not read back, so
                // Media.Name keeps its constructor value after a round trip.
                var mediaNode = rootNode.SelectSingleNode("Media");
                if (mediaNode != null)
                {
                    DataSet.Media = new Media();
                    // SelectNodes is relative to Media and returns only direct Table children, in
                    // document order. When there are none, Tables becomes an empty list rather
                    // than staying null.
                    var tableNodes = mediaNode.SelectNodes("Table");
                    if (tableNodes != null)
                    {
                        // The list is created before the loop, so every Table element, however
                        // incomplete, ends up as one entry in the same order as in the file.
                        DataSet.Media.Tables = new List<Table>();
                        // Enumerating an XmlNodeList yields object, which is why each item is cast
                        // to XmlNode before it is queried.
                        foreach (var tableNode in tableNodes)
                        {
                            // A new Table is created for each element and is added at the end of
                            // the loop even if none of its child elements exist, so it may carry
                            // only default values.
                            Table table = new Table();
                            var tNode = tableNode as XmlNode;
                            // The URL is kept as raw text. It names the data file of this table,
                            // as GenerateTableMetadata builds it from owner and table name, and it
                            // is not checked against the file system here.
                            var urlNode = tNode.SelectSingleNode("URL");
                            if (urlNode != null)
                            {
                                table.URL = urlNode.InnerText;
                            }
                            var tableNameNode = tNode.SelectSingleNode("Name");
                            if (tableNameNode != null)
                            {
                                table.Name = tableNameNode.InnerText;
                            }
                            var descriptionNode = tNode.SelectSingleNode("Description");
                            if (descriptionNode != null)
                            {
                                table.Description = descriptionNode.InnerText;
                            }
                            // DecimalSymbol and DigitGroupingSymbol are stored as read, with no
                            // check that they are single characters or that they differ from each
                            // other.
                            var decimalSymbolNode = tNode.SelectSingleNode("DecimalSymbol");
                            if (decimalSymbolNode != null)
                            {
                                table.DecimalSymbol = decimalSymbolNode.InnerText;
                            }
                            var digitGroupingSymbol = tNode.SelectSingleNode("DigitGroupingSymbol");
                            if (digitGroupingSymbol != null)
                            {
                                table.DigitGroupingSymbol = digitGroupingSymbol.InnerText;
                            }
                            // Validity is a nested structure with a Format text and an optional
                            // Range of From and To. Every part is optional, and missing parts
                            // leave their defaults.
                            var validityNode = tNode.SelectSingleNode("Validity");
                            if (validityNode != null)
                            {
                                table.Validity = new Validity();
                                var formatNode = validityNode.SelectSingleNode("Format");
                                if (formatNode != null)
                                {
                                    table.Validity.Format = formatNode.InnerText;
                                }
                                // This Range is the one nested under Validity, so it becomes
                                // table.Validity.Range and not table.Range.
                                var rangeNode = validityNode.SelectSingleNode("Range");
                                if (rangeNode != null)
                                {
                                    table.Validity.Range = new Range();
                                    // From and To stay as text; they are not parsed as dates. A
                                    // reversed or malformed range passes through unchanged.
                                    var fromNode = rangeNode.SelectSingleNode("From");
                                    if (fromNode != null)
                                    {
                                        table.Validity.Range.From = fromNode.InnerText;
                                    }
                                    var toNode = rangeNode.SelectSingleNode("To");
                                    if (toNode != null)
                                    {
                                        table.Validity.Range.To = toNode.InnerText;
                                    }
                                }

                            }
                            // This query is relative to the Table element and selects only a
                            // direct Range child. A Range nested inside Validity is not picked up
                            // here, so the two ranges stay separate.
                            var rangeNode1 = tNode.SelectSingleNode("Range");
                            if (rangeNode1 != null)
                            {
                                table.Range = new Range();
                                // Both children are looked up before either is assigned. Missing
                                // ones leave the table's Range fields at their defaults.
                                var fromNode = rangeNode1.SelectSingleNode("From");
                                var toNode = rangeNode1.SelectSingleNode("To");
                                if (fromNode != null)
                                {
                                    table.Range.From = fromNode.InnerText;
                                }
                                if (toNode != null)
                                {
                                    table.Range.To = toNode.InnerText;
                                }
                            }

                            // Only the VariableLength layout is parsed. When this element is
                            // missing, table.VariableLength stays at the Table default.
                            var variableLengthNode = tNode.SelectSingleNode("VariableLength");
                            if (variableLengthNode != null)
                            {
                                table.VariableLength = new VariableLength();
                                // The column delimiter is looked up here but assigned only after
                                // the record delimiter. The two lookups do not depend on each
                                // other.
                                var columnDelimiterNode = variableLengthNode.SelectSingleNode("ColumnDelimiter");

                                var recordDelimiter = variableLengthNode.SelectSingleNode("RecordDelimiter");
                                // A missing RecordDelimiter falls back to a single line feed. A
                                // file that has no such element therefore reads as line-feed
                                // separated records, even if its data files use CR LF.
                                table.VariableLength.RecordDelimiter = recordDelimiter != null ? recordDelimiter.InnerText : "\n";
                                // A missing ColumnDelimiter falls back to a semicolon. The text of
                                // a present element is taken as is, so an empty element yields an
                                // empty delimiter instead of the default.
                                table.VariableLength.ColumnDelimiter = columnDelimiterNode != null ? columnDelimiterNode.InnerText : ";";
                                // Only direct VariableColumn children are read, in document order.
                                // That order is the column order the table description conveys, so
                                // it must be kept.
                                var variableColumnNode = variableLengthNode.SelectNodes("VariableColumn");
                                if (variableColumnNode != null)
                                {
                                    // The column list is created even when no VariableColumn
                                    // elements exist, which gives an empty list rather than null.
                                    table.VariableLength.VariableColumn = new List<VariableColumn>();
                                    foreach (var vcn in variableColumnNode)
                                    {

                                        // The as-cast yields null for anything that is not an
                                        // XmlNode, and such items are skipped rather than added as
                                        // empty columns.
                                        var node = vcn as XmlNode;
                                        if (node != null)
                                        {
                                            VariableColumn variableColumn = new VariableColumn();
                                            // A column's Name and Description are optional.
                                            // MaxLength is not read from the file, so parsed
                                            // columns keep the VariableColumn default for it.
                                            var vcnName = node.SelectSingleNode("Name");
                                            if (vcnName != null)
                                            {
                                                variableColumn.Name = vcnName.InnerText;
                                            }
                                            var vcnDescription = node.SelectSingleNode("Description");
                                            if (vcnDescription != null)
                                            {
                                                variableColumn.Description = vcnDescription.InnerText;
                                            }
                                            // For AlphaNumeric only the presence of the element
                                            // matters; any content inside it is ignored.
                                            var alphaNumeric = node.SelectSingleNode("AlphaNumeric");
                                            if (alphaNumeric != null)
                                            {
                                                variableColumn.AlphaNumeric = new AlphaNumeric();
                                            }
                                            // A column may end up with both AlphaNumeric and
                                            // Numeric set if the file contains both elements,
                                            // because each is checked independently.
                                            var numeric = node.SelectSingleNode("Numeric");
                                            if (numeric != null)
                                            {
                                                variableColumn.Numeric = new Numeric();
                                                // Without an Accuracy child, Numeric keeps its
                                                // constructor default for the number of decimal
                                                // places.
                                                var accuracy = numeric.SelectSingleNode("Accuracy");
                                                if (accuracy != null)
                                                {
                                                    var innerText = accuracy.InnerText;
                                                    // int.Parse uses the current culture and throws
                                                    // FormatException for text such as "2.0" or an empty
                                                    // element, and OverflowException for values beyond
                                                    // int range. Such an error escapes the constructor,
                                                    // with DataSet only partly filled. For example,
                                                    // <Accuracy>2</Accuracy> gives Accuracy 2.
                                                    variableColumn.Numeric.Accuracy = int.Parse(innerText);
                                                }
                                            }

                                            // Columns are appended in file order, which keeps the
                                            // field order of the described data file.
                                            table.VariableLength.VariableColumn.Add(variableColumn);
                                        }
                                    }
                                }
                            }
                            // The table is added after all of its parts are read, so Tables only
                            // receives fully parsed entries. A throw inside the loop leaves the
                            // earlier tables in place.
                            DataSet.Media.Tables.Add(table);
                        }
                    }

                }
            }
            
        }

        /// <summary>
        /// Erstellt die DataSet MetadataXML aus einem IDEADescriptionStandardModel. 
        /// </summary>
        /// <param name="pModel">Das JournalModel. Aus diesem werden alle Parameter für die Metadaten-Erstellung entnommen.</param>
        private void SetByModel([NotNull] AIDEADescriptionModel pModel)
        {
            // NotNull is only an annotation for analyzers and does not enforce anything at run
            // time. This check is what keeps a null model from throwing, and it leaves DataSet
            // null.
            if (pModel == null) return;
            
            // This call runs first because it replaces DataSet with a new instance that already
            // holds a Media. The loop below then appends to that Media; calling it afterwards
            // would discard the added tables.
            GenerateGeneralInformation(pModel);
                
            // A model without tables still gets a DataSet with version, supplier and an empty
            // Media from the call above.
            if (pModel.Tables != null)
            {
                foreach (var table in pModel.Tables)
                {
                    // These null checks recreate DataSet and Media only if they are missing at
                    // this point; they never replace existing objects.
                    if (DataSet == null)
                    {
                        DataSet = new DataSet.DataSet();
                    }
                    if (DataSet.Media == null)
                    {
                        DataSet.Media = new Media();
                    }
                    // Each model table contributes its TableMetadata object as is, in the order
                    // the model enumerates its tables. A null entry in pModel.Tables would throw
                    // at table.TableMetadata.
                    DataSet.Media.Add(table.TableMetadata);
                }
            }
        }

        /// <summary>
        /// Gets or sets the data set.
        /// </summary>
        /// <value>The data set.</value>
        [CanBeNull]
        public DataSet.DataSet DataSet { get; set; }

        /// <summary>
        /// Schreibt die gdpdu-01-09-2004.dtd in das Metadata-Folder.
        /// </summary>
        /// <returns>Das FileInfo der kopierten Quell-DTD</returns>
        /// <param name="pFullName">FullName.</param>
        private static FileInfo WriteDTDFile(string pFullName)
        {
            // An empty target returns null without copying. Write rejects empty directories before
            // it gets here, so Write always receives a non-null FileInfo from this method.
            if (string.IsNullOrEmpty(pFullName)) return null;

            // This path resolves against the program's folder, where the build puts the DTD, not
            // against the process's current working directory. CopyTo throws
            // FileNotFoundException when the source DTD is not there.
            var dtdFile = new FileInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "JournalModels\\Combined\\IDEADescriptionStandard\\DSFinVK\\CurrentVersion\\Metadata\\gdpdu-01-09-2004.dtd"));

            // The target path is built by plain concatenation with a backslash, so pFullName must
            // not already end in the file name. For example, "C:\out" gives
            // "C:\out\gdpdu-01-09-2004.dtd". Passing true overwrites an earlier copy instead of
            // throwing.
            dtdFile.CopyTo(pFullName + "\\gdpdu-01-09-2004.dtd", true);
            // The FileInfo returned is for the source DTD, not the copy. Write uses only its Name,
            // which is the same for both.
            return dtdFile;
        }

        /// <summary>
        /// Schreibt die Metdaten-Datei.
        /// </summary>
        /// <param name="pDirectory">Das Ziel-Verzeichnis in welchen die Metadaten-Datei geschrieben wird.</param>
        /// <returns> Gibt die erstellte Datei zurück</returns>
        public FileInfo Write(string pDirectory)
        {
            // Null and empty are both rejected with ArgumentNullException. Whether the directory
            // exists is not checked here, so a missing folder surfaces later as an exception from
            // CopyTo or XmlWriter.Create.
            if (string.IsNullOrEmpty(pDirectory)) throw new ArgumentNullException("pDirectory");

            // The DTD is copied before anything else. If the copy throws, for example because the
            // source DTD is missing, no index.xml is created or touched.
            var writtenDtdFile = WriteDTDFile(pDirectory);

            // DataSet must be non-null here, because GetType on null throws
            // NullReferenceException. Using the runtime type means a subclass of DataSet is
            // serialized with its own members.
            XmlSerializer xmlserializer = new XmlSerializer(DataSet.GetType());
            // The index file name is fixed to lower-case index.xml inside the directory, and it is
            // joined with a backslash in the same way as the DTD path.
            FileInfo writtenFile = new FileInfo(pDirectory + "\\index.xml");

            // The writer is closed only on the success path. An exception during serialization
            // leaves the file handle open until finalization.
            // Entitized line breaks keep the record delimiter CR LF intact when the index is read
            // back, since a reader turns a plain CR LF into LF.
            XmlWriter writer = XmlWriter.Create(writtenFile.FullName, new XmlWriterSettings { NewLineHandling = NewLineHandling.Entitize });
            // The doctype must be written before the serializer writes the root element. Its
            // system id is just the DTD's file name, so a validating reader resolves it next to
            // index.xml, where it was copied a moment earlier. Its name, DataSet, matches the root
            // that SetByFiles expects.
            writer.WriteDocType("DataSet", null, writtenDtdFile.Name, null);

            // An empty prefix bound to an empty namespace stops XmlSerializer from adding its
            // default xmlns:xsi and xmlns:xsd declarations to the root element, so the root
            // carries no namespace attributes.
            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            ns.Add("", "");
            // Serialization writes the current state of DataSet, so any changes to it must be made
            // before Write. Later changes are not reflected in the file.
            xmlserializer.Serialize(writer, DataSet, ns);
            // Close flushes the writer's buffer to disk. Until it runs, index.xml may be
            // incomplete on disk.
            writer.Close();

            // The returned FileInfo was created before the file was written. Its cached properties
            // are filled on first access, which comes after the write here.
            return writtenFile;
        }
        /// <summary>
        /// Generiert allgemeine Informationen.
        /// </summary>
        /// <param name="pModel">Model. Wird das Datenmodell nicht übergeben, so muss die Methode 
        /// GenerateGeneralInformation um weitere Parameter ergänzt werden. Diese Informationen sind aber verpflichtend für eine 
        /// korrekte gdpdu.</param>
        private void GenerateGeneralInformation([NotNull] AJournalDataModel pModel)
        {
            // The version string is built from the model metadata's name and version text. For
            // example, name "Journal" with version text "2.1" gives "Journal Version: 2.1".
            // JournalDataModelMetadata must be non-null, or this line throws
            // NullReferenceException.
            string version = pModel.JournalDataModelMetadata.Name + " Version: " + pModel.JournalDataModelMetadata.GetVersionAsString();
            // Both supplier fields default to the literal "unbekannt" and are used as such when
            // the model has no TaxpayerInfo.
            string dataSupplierName = "unbekannt";
            string dataSupplierLocation = "unbekannt";
            if (pModel.TaxpayerInfo != null)
            {
                // Name and taxpayer ID are joined with one space. For example, Name "Shop" and
                // TaxpayerID "123" give "Shop 123". A null part is concatenated as an empty string
                // rather than throwing.
                dataSupplierName = pModel.TaxpayerInfo.Name + " " + pModel.TaxpayerInfo.TaxpayerID;
                // When TaxpayerInfo is set, Adress must be non-null, because ToString is called on
                // it directly.
                dataSupplierLocation = pModel.TaxpayerInfo.Adress.ToString();
                // The register part is appended after the address, so the location reads as the
                // address text followed by " Register: " and the model's GetDataProducer result.
                dataSupplierLocation += " Register: " + pModel.GetDataProducer();
            }
            // Any earlier DataSet is replaced entirely. The comment embeds DateTime.Now formatted
            // with the current culture's short date pattern, so two writes on different days or
            // under different locales produce different index files.
            DataSet = new DataSet.DataSet
            {
                Version = version,
                DataSupplier = new DataSupplier()
                {
                    Name = dataSupplierName,
                    Location = dataSupplierLocation,
                    Comment = "Datentraegerueberlassung nach GoBD-Schema (gdpdu-01-08-2002.dtd). Erstellungsdatum: " + DateTime.Now.ToShortDateString()
                },
                Media = new Media()
            };
            // Media.Name is set to the same fixed literal for every model; nothing from the model
            // feeds into it.
            DataSet.Media.Name = "TestName";
            
        }


        /// <summary>
        ///     Die Zeichenkette(String), die im Datenelement vorgefunden wird, wird trimmt vorne und hinten alle Leerstellen ab.
        /// </summary>
        private void NormalizeStrings()
        {
            // A null DataSet, Media or Tables makes this a no-op, so it can run on a partly filled
            // instance.
            if (DataSet != null && DataSet.Media != null && DataSet.Media.Tables != null)
            {
                foreach (var table in DataSet.Media.Tables)
                {
                    // Tables are handed to StringNormalization one by one in list order. Any
                    // result is not used, so whatever the call does takes effect on each table
                    // object itself.
                    StringNormalization.NormalizeTableMetadata(table);
                }
            }
        }


        /// <summary>
        /// Gets the report columns.
        /// </summary>
        /// <returns>The report columns.</returns>
        private static List<VariableColumn> GetReportColumns()
        {
            // The list order is the column order that is serialized into index.xml, which states
            // how fields follow each other in each record. Reordering entries changes the
            // described layout. The shared trailing columns, from PkID to IsTraining, are repeated
            // in each column helper, so a change to one of them has to be made in every list.
            return new List<VariableColumn>
            {
                new VariableColumn
                {
                    // Accuracy is the number of decimal places. Keys and counters use 0 and
                    // amounts use 2, so a Turnover value is written like 12.50 with the decimal
                    // symbol that GenerateTableMetadata sets.
                    Numeric = new Numeric {Accuracy = 0},
                    Name = "FkReceipt",
                    Description = "Fremdschlüssel zur Tabelle Receipt.",
                    MaxLength = 32
                },
                new VariableColumn
                {
                    Numeric = new Numeric {Accuracy = 0},
                    Name = "ReportID",
                    Description =
                        "Die durchgehende Nummer des Berichts. " +
                        "Diese sollte, sofern eine Nummer von der Kasse vergeben wird, pro Berichts-Typ und Intervall eindeutig sein. Es ist allerdings möglich, dass die Nummern durch " +
                        "Kassenfunktionen zurückgesetzt wurden. Die Nummern sollten dann wieder bei 1 Anfangen.",
                    MaxLength = 32
                },
                new VariableColumn
                {
                    AlphaNumeric = new AlphaNumeric(),
                    Name = "ReportType",
                    Description = "Der Typ des Berichts (z. B. Finanzbericht, Artikelbericht ... ). ",
                    MaxLength = 32
                },
                new VariableColumn
                {
                    AlphaNumeric = new AlphaNumeric(),
                    Name = "ReportMode",
                    Description = "Der Modus, mit dem dieser Bericht erstellt wurde (X [vorläufiger Bericht] oder Z [abschließender Bericht])",
                    MaxLength = 32
                },
                new VariableColumn
                {
                    Numeric = new Numeric {Accuracy = 0},
                    Name = "Interval",
                    Description =
                        "Der Interval des Berichts. Gibt an, aus welchem Summenspeicher der Kasse die Kennzahlen genommen wurden. " +
                        "Die Anzahl der verrfügbaren Intervalle einer Kasse sind abhängig vom Kassenmodell. Es sollte allerdings mindestens 2 geben (1 für z.B. Tagessumme, 2 für z. B.  Monatssumme)",
                    MaxLength = 32
                },
                new VariableColumn
                {
                    Numeric = new Numeric {Accuracy = 2},
                    Name = "Turnover",
                    Description =
                        "Der ausgewiesene Steuerbare Umsatz des Berichts. Möchte man den Umsatz des Berichts nach Steuersätzen differenzieren, sind diese in der Taxes-Tabelle zu finden. " +
                        "Die Zahlarten des Berichts befinden sich in der Cashflow-Tabelle",
                    MaxLength = 32
                },
                new VariableColumn
                {
                    Numeric = new Numeric {Accuracy = 2},
                    Name = "Taxamount",
                    Description = "Die Summe der zu zahlenden Steuern aus dem Berichtszeitraum",
                    MaxLength = 32
                },
                new VariableColumn
                {
                    Numeric = new Numeric {Accuracy = 2},
                    Name = "CancellationAmount",
                    Description = "Die Summe der Stonrierungen innerhalb des Berichtszeitraums",
                    MaxLength = 32
                },
                new VariableColumn
                {
                    Numeric = new Numeric {Accuracy = 2},
                    Name = "ChargeDiscountAmount",
                    Description = "Die Summe der Rabattierungen und Aufschläge innerhalb dieses Berichts-Zeitraums",
                    MaxLength = 32
                },
                new VariableColumn
                {
                    AlphaNumeric = new AlphaNumeric(),
                    Name = "IsClosingReport",
                    Description =
                        "Boolean (True, False), Gibt an, ob der Bericht ein abschließender Bericht ist. In der Regel ist dies irgend ein Z-Bericht. Bei wenigen Kassen-Modellen ist es so, " +
                        "dass ein Z-Bericht nicht unbedingt abschließend sein muss. Der Bericht wird zwar erstellt und persistiert, aber falls dieser nicht gedruckt wird, werden die Summenspeicher nicht zurückgesetzt.",
                    MaxLength = 32
                },
                new VariableColumn
                {
                    Numeric = new Numeric {Accuracy = 2},
                    Name = "GrandTotal",
                    Description =
                        "Kontroll-Kennzahl. Diese Kennzahl gibt an, wieviele positive-Umsätze mit der Kasse gemacht wurden. Die Kennzahl wird nach keinem Bericht zurückgesetzt. Im Ideal-Fall wird diese Kennzahl " +
                        "also ausschließlich größer.",
                    MaxLength = 32
                },
                new VariableColumn()
                {
                    Name = "PkID",
                    Numeric = new Numeric() {Accuracy = 0},
                    
                    Description = "Eindeutige ID jeder Tabellenzeile",
                    MaxLength = 32
                },
                new VariableColumn()
                {
                    Name = "NotesAsSingleString",
                    AlphaNumeric = new AlphaNumeric(),
                    
                    Description = "Notizen / Hinweise über diese Zeile",
                    MaxLength = 256
                },
                new VariableColumn()
                {
                    Name = "DataOrigin",
                    AlphaNumeric = new AlphaNumeric(),
                    Description = "Gibt an, woher die ursprünglichen Daten kommen",
                    MaxLength = 32
                },
                new VariableColumn()
                {
                    Name = "BelongsToPkID",
                    Numeric = new Numeric(){Accuracy = 0},
                    Description = "Gibt an, zu welcher Tabellenzeile dieser Wert addiert werden kann.",
                    MaxLength = 32
                },

                new VariableColumn()
                {
                    Name = "Date",
                    AlphaNumeric = new AlphaNumeric(),
                    Description = "Das Datum bei Erstellung dieser Transaktion",
                    MaxLength = 10
                },
                new VariableColumn()
                {
                    Name = "Time",
                    AlphaNumeric = new AlphaNumeric(),
                    Description = "Die Zeit bei Erstellung dieser Transaktion",
                    MaxLength = 5
                },
                new VariableColumn()
                {
                    Name = "ClerkID",
                    Numeric = new Numeric(){Accuracy = 0},
                    Description = "Die Bedienernummer vom angemeldeten Bediener",
                    MaxLength = 32
                },
                new VariableColumn()
                {
                    Name = "ClerkName",
                    AlphaNumeric = new AlphaNumeric(),
                    Description = "Der BedienerName vom angemeldeten Bediener",
                    MaxLength = 32
                },
                new VariableColumn()
                {
                    Name = "IsCorrupt",
                    AlphaNumeric = new AlphaNumeric(),
                    Description = "Boolean(true, false). Markierung dafür, wenn die Basis-Daten aus irgendeinem Grund defekt sind",
                    MaxLength = 32
                },
                new VariableColumn()
                {
                    Name = "IsTraining",
                    AlphaNumeric = new AlphaNumeric(),
                    Description = "Gibt an, ob eine Transaktion oder ein Bericht im Trainings-Modus oder von einem Trainings-Bediener erstellt wurde",
                    MaxLength = 32
                }
            };
        }

        /// <summary>
        /// Gets the tax cols.
        /// </summary>
        /// <returns>The tax cols.</returns>
        private static List<VariableColumn> GetTaxCols()
        {
            // Columns are built one by one and appended, so their position in the list is their
            // position in each record.
            var list = new List<VariableColumn>();
            // Rate is stored as a numeric column with two decimals, so a rate is expected as a
            // decimal number and not as text with a percent sign.
            var tax = new VariableColumn
            {
                Numeric = new Numeric {Accuracy = 2},
                Name = "Rate",
                Description = "Der Steuersatz der für diesen Wert verwendet wurde",
                MaxLength = 32
            };
            // Rate is added first, then the amount columns in the order TaxAmount, GrossAmount and
            // NetAmount.
            list.Add(tax);
            // According to its description, a row for which no tax was calculated carries 0 in
            // TaxAmount, not an empty value.
            var amount = new VariableColumn
            {
                Numeric = new Numeric {Accuracy = 2},
                Name = "TaxAmount",
                Description = "Der Steueranteil dieser Zeile. Wenn kein Steueranzeil berechnet wurde, bleibt diese Zelle 0",
                MaxLength = 32
            };
            // The following column object is named description but defines the GrossAmount column.
            list.Add(amount);
            // GrossAmount and the following NetAmount both use two decimals, matching TaxAmount,
            // so the three amounts in a row share the same precision.
            var description = new VariableColumn
            {
                Numeric = new Numeric {Accuracy = 2},
                Name = "GrossAmount",
                Description = "Der Brutto-Wert dieser Zeile",
                MaxLength = 32
            };

            // This adds the GrossAmount column as the fourth entry, after Rate and TaxAmount.
            list.Add(description);
            // The object named name defines the NetAmount column, which becomes the fifth entry.
            var name = new VariableColumn
            {
                Numeric = new Numeric {Accuracy = 2},
                Name = "NetAmount",
                Description = "Der Netto-Wert dieser Zeile",
                MaxLength = 32
            };
            // NetAmount closes the amount block; the reference columns follow.
            list.Add(name);

            // FkReceiptID links each tax row to its transaction and here is declared with two
            // decimals.
            var fkReceiptID = new VariableColumn
            {
                Numeric = new Numeric {Accuracy = 2},
                Name = "FkReceiptID",
                Description = "Gibt an, zu welcher Transaktion diese Zeile gehört",
                MaxLength = 32
            };
            // The receipt reference comes after the amount columns in this table.
            list.Add(fkReceiptID);

            // Type is alphanumeric, and its description allows both per-position and per-receipt
            // tax rows, as well as expected values from reports, in the same table.
            var type = new VariableColumn
            {
                AlphaNumeric = new AlphaNumeric(),
                Name = "Type",
                Description = "Gibt den Typen dieser Steuerzeile an. Dies können potentielle Steuern auf Positionsebene sein oder auch reale Steuern auf Bon-Ebene. " +
                              "Ebenfalls möglich sind erwartete Werte aus den z. B.  Finanzberichten.",
                MaxLength = 32
            };
            // Type is added before TaxID, so TaxID follows it in each record.
            list.Add(type);

            // TaxID is a whole number (Accuracy 0) that identifies the tax rate.
            var taxid = new VariableColumn
            {
                Numeric = new Numeric { Accuracy = 0},
                Name = "TaxID",
                Description = "Die Nummer des Steuersatzes",
                MaxLength = 32
            };
            // TaxID is the last table-specific column; the shared trailing columns follow.
            list.Add(taxid);

            // From here on the columns repeat the block shared by all column helpers. Because each
            // helper builds its own copies, the same column can be edited independently in each
            // list.
            list.Add(new VariableColumn()
            {
                Name = "PkID",
                Numeric = new Numeric() { Accuracy = 0 },

                Description = "Eindeutige ID jeder Tabellenzeile",
                MaxLength = 32
            });
            // NotesAsSingleString allows 256 characters, more than the 32 used for most other
            // columns.
            list.Add(new VariableColumn()
            {
                Name = "NotesAsSingleString",
                AlphaNumeric = new AlphaNumeric(),

                Description = "Notizen / Hinweise über diese Zeile",
                MaxLength = 256
            });
            // DataOrigin uses 32 characters here, while the receipt column list gives it 256.
            list.Add(new VariableColumn()
            {
                Name = "DataOrigin",
                AlphaNumeric = new AlphaNumeric(),
                Description = "Gibt an, woher die ursprünglichen Daten kommen",
                MaxLength = 32
            });
            // BelongsToPkID refers to another row's PkID, so it uses the same integer format
            // (Accuracy 0).
            list.Add(new VariableColumn()
            {
                Name = "BelongsToPkID",
                Numeric = new Numeric() { Accuracy = 0 },
                Description = "Gibt an, zu welcher Tabellenzeile dieser Wert addiert werden kann.",
                MaxLength = 32
            });
            // Date is limited to 10 characters.
            list.Add(new VariableColumn()
            {
                Name = "Date",
                AlphaNumeric = new AlphaNumeric(),
                Description = "Das Datum bei Erstellung dieser Transaktion",
                MaxLength = 10
            });
            // Time is limited to 5 characters.
            list.Add(new VariableColumn()
            {
                Name = "Time",
                AlphaNumeric = new AlphaNumeric(),
                Description = "Die Zeit bei Erstellung dieser Transaktion",
                MaxLength = 5
            });
            // ClerkID is a whole number and ClerkName, which follows, is its text counterpart.
            list.Add(new VariableColumn()
            {
                Name = "ClerkID",
                Numeric = new Numeric() { Accuracy = 0 },
                Description = "Die Bedienernummer vom angemeldeten Bediener",
                MaxLength = 32
            });
            // ClerkName is alphanumeric with 32 characters.
            list.Add(new VariableColumn()
            {
                Name = "ClerkName",
                AlphaNumeric = new AlphaNumeric(),
                Description = "Der BedienerName vom angemeldeten Bediener",
                MaxLength = 32
            });
            // IsCorrupt and IsTraining are flags stored as alphanumeric text, with true or false
            // written out rather than as a number.
            list.Add(new VariableColumn()
            {
                Name = "IsCorrupt",
                AlphaNumeric = new AlphaNumeric(),
                Description = "Boolean(true, false). Markierung dafür, wenn die Basis-Daten aus irgendeinem Grund defekt sind",
                MaxLength = 32
            });
            // IsTraining is the last column of the tax layout.
            list.Add(new VariableColumn()
            {
                Name = "IsTraining",
                AlphaNumeric = new AlphaNumeric(),
                Description = "Gibt an, ob eine Transaktion oder ein Bericht im Trainings-Modus oder von einem Trainings-Bediener erstellt wurde",
                MaxLength = 32
            });
            // A new list is returned on each call, so callers may change it without affecting
            // other calls.
            return list;
        }

        /// <summary>
        /// Gets the cashflow table columns.
        /// </summary>
        /// <returns>The cashflow table columns.</returns>
        private static List<VariableColumn> GetCashflowTableColumns()
        {
            // The list is built inline, so entry order is column order. FkReceiptID comes first,
            // followed by the payment columns and then the shared trailing block.
            return new List<VariableColumn>
            {
                new VariableColumn()
                {
                    // FkReceiptID is an integer key (Accuracy 0) that points at the receipt of
                    // each cashflow row. Amount, next, carries two decimals in the main currency,
                    // and ConversionFactor is also limited to two decimals.
                    Numeric = new Numeric() {Accuracy = 0},
                    Name = "FkReceiptID",
                    Description = "Fremdschlüssel auf die Receipt-Table. Gibt an, zu welcher Transaktion diese Position gehört.",
                    MaxLength = 32
                },
                new VariableColumn()
                {
                    Numeric = new Numeric() {Accuracy = 2},
                    Name = "Amount",
                    Description = "Der Wert in der Hauptwährung für diesen Zahlungsweg",
                    MaxLength = 32
                },
                new VariableColumn()
                {
                    AlphaNumeric = new AlphaNumeric(),
                    Name = "CashflowEntryType",
                    Description = "Gibt den Grund des Eintrags an. Dies kann eine Zahlung sein, aber auch ein erwarteter Wert (z. B. Bar in Lade aus einem Finanzbericht)",
                    MaxLength = 32
                },
                new VariableColumn()
                {
                    AlphaNumeric = new AlphaNumeric(),
                    Name = "Type",
                    Description = "Der Typ der Zahlart. Z. B. Cash, Credit ...",
                    MaxLength = 32
                },
                new VariableColumn()
                {
                    AlphaNumeric = new AlphaNumeric(),
                    Name = "IsCash",
                    Description = "Boolean (true, false). Gibt an, ob dies ein Bar-Zahlungsweg ist",
                    MaxLength = 32
                },
                new VariableColumn()
                {
                    Numeric = new Numeric() {Accuracy = 2},
                    Name = "ConversionFactor",
                    Description = "Falls es sich bei diesem Zahlungs-Weg um eine Fremdwährung handelt, wird hier der Umrechnungsfaktor zur Hauptwährung aufgeführt",
                    MaxLength = 32
                },
                new VariableColumn()
                {
                    AlphaNumeric = new AlphaNumeric(),
                    Name = "IndividualName",
                    Description = "Der individuelle Name des Zahlungswegs, falls einer programmiert wurde",
                    MaxLength = 32
                },
                new VariableColumn()
                {
                    Name = "PkID",
                    Numeric = new Numeric() {Accuracy = 0},
                    Description = "Eindeutige ID jeder Tabellenzeile",
                    MaxLength = 32
                },
                new VariableColumn()
                {
                    Name = "NotesAsSingleString",
                    AlphaNumeric = new AlphaNumeric(),
                    Description = "Notizen / Hinweise über diese Zeile",
                    MaxLength = 256
                },
                new VariableColumn()
                {
                    Name = "DataOrigin",
                    AlphaNumeric = new AlphaNumeric(),
                    Description = "Gibt an, woher die ursprünglichen Daten kommen",
                    MaxLength = 32
                },
                new VariableColumn()
                {
                    Name = "BelongsToPkID",
                    Numeric = new Numeric(){Accuracy = 0},
                    Description = "Gibt an, zu welcher Tabellenzeile dieser Wert addiert werden kann.",
                    MaxLength = 32
                },

                new VariableColumn()
                {
                    Name = "Date",
                    AlphaNumeric = new AlphaNumeric(),
                    Description = "Das Datum bei Erstellung dieser Transaktion",
                    MaxLength = 10
                },
                new VariableColumn()
                {
                    Name = "Time",
                    AlphaNumeric = new AlphaNumeric(),
                    Description = "Die Zeit bei Erstellung dieser Transaktion",
                    MaxLength = 5
                },
                new VariableColumn()
                {
                    Name = "ClerkID",
                    Numeric = new Numeric(){Accuracy = 0},
                    Description = "Die Bedienernummer vom angemeldeten Bediener",
                    MaxLength = 32
                },
                new VariableColumn()
                {
                    Name = "ClerkName",
                    AlphaNumeric = new AlphaNumeric(),
                    Description = "Der BedienerName vom angemeldeten Bediener",
                    MaxLength = 32
                },
                new VariableColumn()
                {
                    Name = "IsCorrupt",
                    AlphaNumeric = new AlphaNumeric(),
                    Description = "Boolean(true, false). Markierung dafür, wenn die Basis-Daten aus irgendeinem Grund defekt sind",
                    MaxLength = 32
                },
                new VariableColumn()
                {
                    Name = "IsTraining",
                    AlphaNumeric = new AlphaNumeric(),
                    Description = "Gibt an, ob eine Transaktion oder ein Bericht im Trainings-Modus oder von einem Trainings-Bediener erstellt wurde",
                    MaxLength = 32
                }
            };
        }

        /// <summary>
        /// Gets the position table columns.
        /// </summary>
        /// <returns>The position table columns.</returns>
        private static List<VariableColumn> GetPositionTableColumns()
        {
            // Column order here is receipt key, position data, the numeric columns
            // SingleItemPrice, Multiplier and Value, ItemID, two flags, FKTaxesTable, and then the
            // shared block. ItemID gets a Numeric without an explicit Accuracy, so it takes the
            // Numeric default.
            return new List<VariableColumn>
            {
                new VariableColumn
                {
                    // FkReceiptID is an integer key (Accuracy 0) to the receipt this position
                    // belongs to. Its description states the rule Multiplier times SingleItemPrice
                    // equals Value, and each row refers to one tax rate through FKTaxesTable.
                    Numeric = new Numeric {Accuracy = 0},
                    Name = "FkReceiptID",
                    Description = "Fremdschlüssel auf die Receipt-Table. Gibt an, zu welcher Transaktion diese Position gehört.",
                    MaxLength = 32
                },
                new VariableColumn
                {
                    AlphaNumeric = new AlphaNumeric(),
                    Name = "PositionType",
                    Description = "Bregrenzter Wertebereicht. Gibt an, von welchem Typen diese Position ist. TODO: Typen-Ausprägungen",
                    MaxLength = 32
                },
                new VariableColumn
                {
                    AlphaNumeric = new AlphaNumeric(),
                    Name = "PositionText",
                    Description = "Der Positions-Text. Dies kann z. B. ein Artikel-Name oder Typ und Wert eines Rabatts sein.",
                    MaxLength = 32
                },
                new VariableColumn
                {
                    Numeric = new Numeric {Accuracy = 2},
                    Name = "SingleItemPrice",
                    Description = "Der Preis pro Stück dieser Position. ",
                    MaxLength = 32
                },

                new VariableColumn
                {
                    Numeric = new Numeric {Accuracy = 2},
                    Name = "Multiplier",
                    Description = "Der Faktor der Position. Es gilt immer: Multiplier*SingleItemPrice = Value der Position",
                    MaxLength = 32
                },

                new VariableColumn
                {
                    Numeric = new Numeric {Accuracy = 2},
                    Name = "Value",
                    Description = "Der Wert dieser Position",
                    MaxLength = 32
                },
                new VariableColumn
                {
                    Numeric = new Numeric(),
                    Name = "ItemID",
                    Description = "Die ID, falls für diesen Positions-Typen vorhanden. Dies kann eine Artikel-ID oder eine Warengruppen-ID sein",
                    MaxLength = 32
                },
                new VariableColumn
                {
                    AlphaNumeric = new AlphaNumeric(),
                    Name = "IsSalesNeutral",
                    Description = "Boolean (true, false). Gibt an, ob die Position Umsatzneutral ist",
                    MaxLength = 32
                },
                new VariableColumn
                {
                    AlphaNumeric = new AlphaNumeric(),
                    Name = "IsVoidModeActive",
                    Description = "Boolean (true, false). Gibt an, ob der Void-Mode aktiv ist. Dieser kehrt das Vorzeichen jeder im void-mode gemachten Transaktion um.",
                    MaxLength = 32
                },
                new VariableColumn
                {
                    Numeric = new Numeric {Accuracy = 0},
                    Name = "FKTaxesTable",
                    Description =
                        "Einfluss auf einen bestimmten Steuersatz. Dieser ist in der Taxes-Table aufgeführt. Eine Zeile beeinfluss immer nur einen Steuersatz. " +
                        "Werden mehrere Steuersätze beeinflusst, so wird die Zeile in mehrere Zeilen aufgeteilt.",
                    MaxLength = 32
                },
                new VariableColumn()
                {
                    Name = "PkID",
                    Numeric = new Numeric() {Accuracy = 0},

                    Description = "Eindeutige ID jeder Tabellenzeile",
                    MaxLength = 32
                },
                new VariableColumn()
                {
                    Name = "NotesAsSingleString",
                    AlphaNumeric = new AlphaNumeric(),

                    Description = "Notizen / Hinweise über diese Zeile",
                    MaxLength = 256
                },
                new VariableColumn()
                {
                    Name = "DataOrigin",
                    AlphaNumeric = new AlphaNumeric(),
                    Description = "Gibt an, woher die ursprünglichen Daten kommen",
                    MaxLength = 32
                },
                new VariableColumn()
                {
                    Name = "BelongsToPkID",
                    Numeric = new Numeric(){Accuracy = 0},
                    Description = "Gibt an, zu welcher Tabellenzeile dieser Wert addiert werden kann.",
                    MaxLength = 32
                },

                new VariableColumn()
                {
                    Name = "Date",
                    AlphaNumeric = new AlphaNumeric(),
                    Description = "Das Datum bei Erstellung dieser Transaktion",
                    MaxLength = 10
                },
                new VariableColumn()
                {
                    Name = "Time",
                    AlphaNumeric = new AlphaNumeric(),
                    Description = "Die Zeit bei Erstellung dieser Transaktion",
                    MaxLength = 5
                },
                new VariableColumn()
                {
                    Name = "ClerkID",
                    Numeric = new Numeric(){Accuracy = 0},
                    Description = "Die Bedienernummer vom angemeldeten Bediener",
                    MaxLength = 32
                },
                new VariableColumn()
                {
                    Name = "ClerkName",
                    AlphaNumeric = new AlphaNumeric(),
                    Description = "Der BedienerName vom angemeldeten Bediener",
                    MaxLength = 32
                },
                new VariableColumn()
                {
                    Name = "IsCorrupt",
                    AlphaNumeric = new AlphaNumeric(),
                    Description = "Boolean(true, false). Markierung dafür, wenn die Basis-Daten aus irgendeinem Grund defekt sind",
                    MaxLength = 32
                },
                new VariableColumn()
                {
                    Name = "IsTraining",
                    AlphaNumeric = new AlphaNumeric(),
                    Description = "Gibt an, ob eine Transaktion oder ein Bericht im Trainings-Modus oder von einem Trainings-Bediener erstellt wurde",
                    MaxLength = 32
                }
            };
        }

        /// <summary>
        /// Gets the recei table columns.
        /// </summary>
        /// <returns>The recei table columns.</returns>
        private static List<VariableColumn> GetReceiptTableColumns()
        {
            // In this list IsTraining sits among the receipt flags, before TargetTable, rather
            // than at the end. The shared block therefore ends with IsCorrupt, and DataOrigin
            // allows 256 characters here instead of 32.
            return new List<VariableColumn>
            {
                new VariableColumn
                {
                    // ReceiptNumber and CashregisterNumber are integers. ReceiptType allows 64
                    // characters and ReceiptTypeDescr 512, and TotalTurnover also declares a
                    // MaxLength of 512.
                    Name = "ReceiptNumber",
                    Numeric = new Numeric {Accuracy = 0},
                    Description = "Die Bonnummer, so wie sie im Betrieb von der Kasse vergeben wird",
                    MaxLength = 32
                },
                new VariableColumn
                {
                    Name = "CashregisterNumber",
                    Numeric = new Numeric {Accuracy = 0},
                    Description = "Die Kassennummer, die der Kasse zugewiesen ist, die die Transaktion produziert hat",
                    MaxLength = 32
                },
                new VariableColumn
                {
                    Name = "ReceiptType",
                    AlphaNumeric = new AlphaNumeric(),
                    Description = "Der Typ des Bons. Die Beschreibung jeden Types befindet sich in der Spalte 'ReceiptTypeDescr'.",
                    MaxLength = 64
                },
                new VariableColumn
                {
                    Name = "ReceiptTypeDescr",
                    AlphaNumeric = new AlphaNumeric(),
                    Description = "Eine nähere Beschreibung des Bontyps",
                    MaxLength = 512
                },

                new VariableColumn
                {
                    Name = "TableNumber",
                    Numeric = new Numeric {Accuracy = 0},
                    Description = "Die Tischnummer die genutzt wurde, sobald ein Tisch in die Transaktion involviert ist",
                    MaxLength = 32
                },
                new VariableColumn
                {
                    Name = "TotalTurnover",
                    Numeric = new Numeric {Accuracy = 2},
                    Description = "Der gesamte Umsatz des Bons. Die Zusammensetzung des Umsatz, lässt sich aus der Positions-Tabelle erkennen",
                    MaxLength = 512
                },
                new VariableColumn
                {
                    Name = "TotalCashflow",
                    Numeric = new Numeric {Accuracy = 2},
                    Description = "Der gesamte Zahlungsstrom des Bons als Summe. Die Zusammensetzung des Zahlungsstromes, lässt sich aus der Cashflow-Tabelle erkennen.",
                    MaxLength = 32
                },
                new VariableColumn
                {
                    Name = "IncludingTaxes",
                    Numeric = new Numeric {Accuracy = 2},
                    Description = "Die Summe der zu zahlenden Steuer für diese Transaktion. Die Zusammensetzung der Steuern, lässt sich aus der Taxes-Tabelle erkennen.",
                    MaxLength = 32
                },
                new VariableColumn
                {
                    Name = "InclChargeDiscount",
                    Numeric = new Numeric {Accuracy = 2},
                    Description = "Die Summe der Aufschläge und Rabatte. Die Zusammensetzung der dieser, lassen sich in der Positions-Tabelle erkennen.",
                    MaxLength = 32
                },
                new VariableColumn
                {
                    Name = "InclCancellation",
                    Numeric = new Numeric {Accuracy = 2},
                    Description = "Die Summe der Stornos in dieser Transaktion. Die Zusammensetzung der dieser, lassen sich aus Positions-Tabelle erkennen.",
                    MaxLength = 32
                },
                new VariableColumn
                {
                    Name = "IsTaxableReceipt",
                    AlphaNumeric = new AlphaNumeric(),
                    Description = "Boolean (true, false). Gibt an, ob diese Transktion steuerbar ist. Die Steuerbarkeit ergibt sich meist anhand des Bontyps. ",
                    MaxLength = 32
                },
                new VariableColumn
                {
                    Name = "IsCopy",
                    AlphaNumeric = new AlphaNumeric(),
                    Description = "Boolean (true, false). Gibt an, ob es sich bei diesem Bon um eine Kopie eines anderen Bons handelt.",
                    MaxLength = 32
                },
                new VariableColumn
                {
                    Name = "IsTraining",
                    AlphaNumeric = new AlphaNumeric(),
                    Description = "Gibt an, ob eine Transaktion oder ein Bericht im Trainings-Modus oder von einem Trainings-Bediener erstellt wurde",
                    MaxLength = 32
                },
                new VariableColumn
                {
                    Name = "TargetTable",
                    Numeric = new Numeric {Accuracy = 0},
                    Description = "Die Tischnummer die genutzt wurde, sobald ein zweiter Tisch involviert ist (Postions-Transfer, Tische zusammenfassen...)",
                    MaxLength = 32
                },
                new VariableColumn()
                {
                    Name = "PkID",
                    Numeric = new Numeric() {Accuracy = 0},
                    Description = "Eindeutige ID jeder Tabellenzeile",
                    MaxLength = 32
                },
                new VariableColumn()
                {
                    Name = "NotesAsSingleString",
                    AlphaNumeric = new AlphaNumeric(),
                    Description = "Falls es Anmerkungen zu dieser Zeile gibt, stehen in dieser Spalte ein oder mehrere Texte",
                    MaxLength = 256
                },
                new VariableColumn()
                {
                    Name = "DataOrigin",
                    AlphaNumeric = new AlphaNumeric(),
                    Description = "Gibt an, aus welchen Rohdaten diese Zeile entstanden ist",
                    MaxLength = 256
                },
                new VariableColumn()
                {
                    Name = "BelongsToPkID",
                    Numeric = new Numeric(){Accuracy = 0},
                    Description = "Gibt an, zu welcher Tabellenzeile dieser Wert addiert werden kann.",
                    MaxLength = 32
                },

                new VariableColumn()
                {
                    Name = "Date",
                    AlphaNumeric = new AlphaNumeric(),
                    Description = "Das Datum bei Erstellung dieser Transaktion",
                    MaxLength = 10
                },
                new VariableColumn()
                {
                    Name = "Time",
                    AlphaNumeric = new AlphaNumeric(),
                    Description = "Die Zeit bei Erstellung dieser Transaktion",
                    MaxLength = 5
                },
                new VariableColumn()
                {
                    Name = "ClerkID",
                    Numeric = new Numeric(){Accuracy = 0},
                    Description = "Die Bedienernummer vom angemeldeten Bediener",
                    MaxLength = 32
                },
                new VariableColumn()
                {
                    Name = "ClerkName",
                    AlphaNumeric = new AlphaNumeric(),
                    Description = "Der BedienerName vom angemeldeten Bediener",
                    MaxLength = 32
                },
                new VariableColumn()
                {
                    Name = "IsCorrupt",
                    AlphaNumeric = new AlphaNumeric(),
                    Description = "Boolean(true, false). Markierung dafür, wenn die Basis-Daten aus irgendeinem Grund defekt sind",
                    MaxLength = 32
                }
            };
        }


        /// <summary>
        /// Generates the table metadata.
        /// </summary>
        /// <returns>The table metadata.</returns>
        /// <param name="pTable">PTable.</param>
        private static Table GenerateTableMetadata([NotNull] AIDEADescriptionTable pTable)
        {
            // A null table is rejected up front. TableMetadata must also be non-null, because its
            // Name and Description are read below without a check.
            if (pTable == null) throw new ArgumentNullException("pTable");

            // The data file name is the owner, an underscore, the table name and ".csv". For
            // example, owner "Kasse1" and table "Receipt" give "Kasse1_Receipt.csv". This is the
            // same URL text that SetByFiles reads back.
            string url = pTable.GetOwner() + "_" + pTable.TableMetadata.Name + ".csv";
            // The constructor takes the name, then the description, then the URL; swapping the
            // string arguments would not cause a compile error.
            var tableName = new Table(pTable.TableMetadata.Name, pTable.TableMetadata.Description, url);

            // The validity range comes from the table's own start and end dates, as provided by
            // GetStartDate and GetEndDate.
            DateTime startDate = pTable.GetStartDate();
            DateTime endDate = pTable.GetEndDate();

            // The .NET pattern yyyyMMdd gives eight digits: year, month and day, zero-padded and
            // without separators. The string comparison order therefore matches the date order.
            string from = startDate.ToString("yyyyMMdd");
            string to = endDate.ToString("yyyyMMdd");

            var validity = new Validity();
            // The mask stored in Format is the same pattern upper-cased to YYYYMMDD, the date mask
            // written into the index. The lower-case form above is the .NET pattern that produces
            // the From and To values matching it.
            validity.Format = "yyyyMMdd".ToUpper();
            // From and To are stored as the formatted strings and not as DateTime, so they appear
            // in index.xml exactly as formatted above.
            Range range = new Range()
            {
                From = @from,
                To = to
            };

            // Range is attached to Validity and Validity to the table. This is the nesting that
            // SetByFiles reads back under Validity/Range.
            validity.Range = range;
            tableName.Validity = validity;
            // The decimal point is "." and the digit grouping symbol is ",", so values in this
            // table's data file must be written like 1,234.50 and not in German notation.
            tableName.DecimalSymbol = ".";
            tableName.DigitGroupingSymbol = ",";
            // The new Table is only returned. Attaching it to DataSet.Media is left to the caller.
            return tableName;
        }
    }
}
