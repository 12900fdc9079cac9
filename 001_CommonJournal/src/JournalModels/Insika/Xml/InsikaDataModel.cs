/*
 * Writes an in-memory Insika data object to a single XML file. SerializeXml overrides the base
 * class hook. It adds an ISO-8859-1 declaration and a root "insika" element. Under the root come a
 * fixed document-information element, the timParams element, and then one element per transaction
 * or report in list order. The file is saved as insikaXml.xml in the given directory and returned
 * in a one-item list. The helper methods each build one element and add a child only when its
 * string value is non-empty or its flag is true. Data must be assigned before serialization,
 * because SerializeXml reads Data.timParams and Data.InsikaNodeList directly.
 */
using Common_Journal.General.Enumerals;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.Insika.Xml.DataModel;
using Common_Journal.JournalModels.Insika.Xml.DataModel.report;
using Common_Journal.JournalModels.Insika.Xml.DataModel.transaction;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

namespace Common_Journal.JournalModels.Insika.Xml
{
    /// <summary>
    /// Binds the Insika data model to the base journal model. The base constructor receives
    /// FiscalDataModel.Insika, the string "1.0.0" and four null arguments.
    /// </summary>
    public class InsikaDataModel : AJournalDataModel
    {
        /// <summary>
        /// Leaves Data and RegisterInfo null. Data has to be set before SerializeXml is called.
        /// </summary>
        public InsikaDataModel()
            : base(FiscalDataModel.Insika,
                   "1.0.0", null, null, null, null)
        {
        }

        /// <summary>
        /// Source of everything written to the XML file. SerializeXml dereferences it without a
        /// null check, so a null value ends in a NullReferenceException.
        /// </summary>
        public DataModel.Insika Data { get; set; }

        /// <summary>
        /// Set through the second constructor.
        /// </summary>
        public Common_Journal.JournalModels.General.Interpreter.JournalMetadata.Producer.RegisterInfo RegisterInfo { get; set; }

        /// <summary>
        /// Chains to the parameterless constructor so the base setup runs first, then stores the
        /// register information.
        /// </summary>
        public InsikaDataModel(Common_Journal.JournalModels.General.Interpreter.JournalMetadata.Producer.RegisterInfo pRegisterInfo)
            :this()
        {
            this.RegisterInfo = pRegisterInfo;
        }

        /// <summary>
        /// Builds the whole document in memory and then writes it in one Save call. If an exception
        /// occurs before Save, no file is written.
        /// </summary>
        protected override List<FileInfo> SerializeXml(string pDir)
        {
            List<FileInfo> lXmlFiles = new List<FileInfo>();

            // pDir is joined with a backslash. For example, pDir "out" gives "out\insikaXml.xml".
            string insikaXmlFilePath = pDir + @"\insikaXml.xml";

            XmlDocument doc = new XmlDocument();

            // The declaration is created with no encoding and then given ISO-8859-1.
            // XmlDocument.Save uses the declaration's encoding when writing to a path, so this
            // choice sets the bytes on disk.
            XmlDeclaration declaration = doc.CreateXmlDeclaration("1.0", null, null);
            declaration.Encoding = "ISO-8859-1";
            doc.AppendChild(declaration);

            // The root is filled before it is attached to the document. Attaching it after the
            // declaration keeps the declaration first.
            XmlNode root = doc.CreateNode(XmlNodeType.Element, "insika", "");

            // The fixed order is document information, then timParams, then the transaction and
            // report elements.
            XmlNode documentInfoNode = CreateDocumentInfoNode(doc);
            root.AppendChild(documentInfoNode);

            XmlNode timParamsNode = CreateTimParamsNode(doc, this.Data.timParams);
            root.AppendChild(timParamsNode);

            // Elements follow the order of InsikaNodeList. A node that is neither a transaction
            // nor a report produces no output and raises no error.
            foreach (DataModel.general.AInsikaNode node in Data.InsikaNodeList)
            {
                if (node is transaction)
                {
                    transaction lTransaction = node as transaction;
                    XmlNode transactionNode = CreateTransactionNode(doc, lTransaction);
                    root.AppendChild(transactionNode);
                }
                else if (node is report)
                {
                    report lReport = node as report;
                    XmlNode reportNode = CreateReportNode(doc, lReport);
                    root.AppendChild(reportNode);
                }
            }

            // A document may hold only one element child, so the root is appended once, after all
            // its children are built.
            doc.AppendChild(root);

            // Saving to an existing path replaces that file.
            doc.Save(insikaXmlFilePath);

            // The returned list always holds exactly this one file.
            FileInfo lFileInfo = new FileInfo(insikaXmlFilePath);
            lXmlFiles.Add(lFileInfo);

            return lXmlFiles;
        }

        /// <summary>
        /// Emits report children in a fixed order. The order is date, time, lifeCycle, tpId,
        /// tpIdNo, seqNoReport, seqNoTransactionFirst, seqNoTransactionLast, containerVat1 to
        /// containerVat6, and sig. The three sequence numbers are turned into text before the
        /// emptiness check, so a value of 0 becomes "0" and its element is still written.
        /// </summary>
        private static XmlNode CreateReportNode(XmlDocument doc, report asReport)
        {
            XmlNode reportNode = doc.CreateNode(XmlNodeType.Element, "report", "");

            /*datetype_NotNull*/
            CreateNodeIfValueNotNullOrEmpty("date", asReport.date, reportNode, doc);
            /*timetype_NotNull*/
            CreateNodeIfValueNotNullOrEmpty("time", asReport.time, reportNode, doc);
            /*lifecycletype_NotNull*/
            CreateNodeIfValueNotNullOrEmpty("lifeCycle", asReport.lifecycle, reportNode, doc);
            /*chartype_NotNull*/
            CreateNodeIfValueNotNullOrEmpty("tpId", asReport.tpId, reportNode, doc);
            /*chartype_NotNull*/
            CreateNodeIfValueNotNullOrEmpty("tpIdNo", asReport.tpIdNo, reportNode, doc);
            /*longtype_NotNull*/
            CreateNodeIfValueNotNullOrEmpty("seqNoReport", asReport.seqNoReport.ToString(), reportNode, doc);
            /*longtype_NotNull*/
            CreateNodeIfValueNotNullOrEmpty("seqNoTransactionFirst", asReport.seqNoTransactionFirst.ToString(CultureInfo.InvariantCulture), reportNode, doc);
            /*longtype_NotNull*/
            CreateNodeIfValueNotNullOrEmpty("seqNoTransactionLast", asReport.seqNoTransactionLast.ToString(CultureInfo.InvariantCulture), reportNode, doc);

            // The number passed becomes the element name suffix, so container 1 is written as
            // containerVat1. A null container is left out entirely.
            if (asReport.vatContainer1 != null)
            {
                reportNode.AppendChild(CreateVatContainerNode(doc, 1, asReport.vatContainer1));
            }
            if (asReport.vatContainer2 != null)
            {
                reportNode.AppendChild(CreateVatContainerNode(doc, 2, asReport.vatContainer2));
            }
            if (asReport.vatContainer3 != null)
            {
                reportNode.AppendChild(CreateVatContainerNode(doc, 3, asReport.vatContainer3));
            }
            if (asReport.vatContainer4 != null)
            {
                reportNode.AppendChild(CreateVatContainerNode(doc, 4, asReport.vatContainer4));
            }
            if (asReport.vatContainer5 != null)
            {
                reportNode.AppendChild(CreateVatContainerNode(doc, 5, asReport.vatContainer5));
            }
            if (asReport.vatContainer6 != null)
            {
                reportNode.AppendChild(CreateVatContainerNode(doc, 6, asReport.vatContainer6));
            }

            // sig is added last, after all containers.
            CreateNodeIfValueNotNullOrEmpty("sig", asReport.sig, reportNode, doc);

            return reportNode;
        }

        /// <summary>
        /// A null or empty value means the element is left out, not written as an empty element. A
        /// value of only spaces is not empty and is written. Setting InnerText makes the XML writer
        /// escape characters such as &lt; and &amp;.
        /// </summary>
        private static void CreateNodeIfValueNotNullOrEmpty(string pNodeName,
                                                            string pValue,
                                                            XmlNode pParent,
                                                            XmlDocument pRootDoc)
        {
            if (!string.IsNullOrEmpty(pValue))
            {
                XmlNode lNode = pRootDoc.CreateNode(XmlNodeType.Element, pNodeName, "");
                lNode.InnerText = pValue;
                pParent.AppendChild(lNode);
            }
        }

        /// <summary>
        /// Emits transaction children in a fixed order. The order is date, time, tpId, tpIdNo,
        /// operatorId, currency, itemList, hashTransactionItems, seqNoTransaction, containerVat1 to
        /// containerVat6, and sig. All text values are copied as given, with no formatting or
        /// validation.
        /// </summary>
        private static XmlNode CreateTransactionNode(XmlDocument doc, transaction transaction)
        {
            XmlNode transactionNode = doc.CreateNode(XmlNodeType.Element, "transaction", "");

            /*datetype_NotNull*/
            if (!string.IsNullOrEmpty(transaction.date))
            {
                XmlNode dateNode = doc.CreateNode(XmlNodeType.Element, "date", "");
                dateNode.InnerText = transaction.date;
                transactionNode.AppendChild(dateNode);
            }
            /*timetype_NotNull*/
            if (!string.IsNullOrEmpty(transaction.time))
            {
                XmlNode timeNode = doc.CreateNode(XmlNodeType.Element, "time", "");
                timeNode.InnerText = transaction.time;
                transactionNode.AppendChild(timeNode);
            }
            /*chartype_NotNull*/
            if (!string.IsNullOrEmpty(transaction.tpId))
            {
                XmlNode tpIdNode = doc.CreateNode(XmlNodeType.Element, "tpId", "");
                tpIdNode.InnerText = transaction.tpId;
                transactionNode.AppendChild(tpIdNode);
            }
            /*chartype_NotNull*/
            if (!string.IsNullOrEmpty(transaction.tpIdNo))
            {
                XmlNode tpIdNoNode = doc.CreateNode(XmlNodeType.Element, "tpIdNo", "");
                tpIdNoNode.InnerText = transaction.tpIdNo;
                transactionNode.AppendChild(tpIdNoNode);
            }
            /*chartype_NotNull*/
            if (!string.IsNullOrEmpty(transaction.operatorId))
            {
                XmlNode operatorIdNode = doc.CreateNode(XmlNodeType.Element, "operatorId", "");
                operatorIdNode.InnerText = transaction.operatorId;
                transactionNode.AppendChild(operatorIdNode);
            }
            /*currencytype_NotNull*/
            if (!string.IsNullOrEmpty(transaction.currency))
            {
                XmlNode currencyNode = doc.CreateNode(XmlNodeType.Element, "currency", "");
                currencyNode.InnerText = transaction.currency;
                transactionNode.AppendChild(currencyNode);
            }

            // A null itemList leaves out the element. An empty list still writes an empty itemList
            // element.
            if (transaction.itemList != null)
            {
                XmlNode itemListNode = doc.CreateNode(XmlNodeType.Element, "itemList", "");
                transactionNode.AppendChild(itemListNode);

                // Each item writes its children in the order qnt, name, price1 to price6, then
                // discountSurcharge. Each of these appears only when it has a value.
                foreach (DataModel.transaction.Item.item lItem in transaction.itemList)
                {
                    XmlNode itemNode = doc.CreateNode(XmlNodeType.Element, "item", "");
                    itemListNode.AppendChild(itemNode);

                    /*longtype_NotNull*/
                    if (!string.IsNullOrEmpty(lItem.qnt))
                    {
                        XmlNode qntNode = doc.CreateNode(XmlNodeType.Element, "qnt", "");
                        qntNode.InnerText = lItem.qnt;
                        itemNode.AppendChild(qntNode);
                    }
                    /*$itemnametype*/
                    if (!string.IsNullOrEmpty(lItem.name))
                    {
                        XmlNode nameNode = doc.CreateNode(XmlNodeType.Element, "name", "");
                        nameNode.InnerText = lItem.name;
                        itemNode.AppendChild(nameNode);
                    }
                    if (!string.IsNullOrEmpty(lItem.price1))
                    {
                        XmlNode price1Node = doc.CreateNode(XmlNodeType.Element, "price1", "");
                        price1Node.InnerText = lItem.price1;
                        itemNode.AppendChild(price1Node);
                    }
                    if (!string.IsNullOrEmpty(lItem.price2))
                    {
                        XmlNode price2Node = doc.CreateNode(XmlNodeType.Element, "price2", "");
                        price2Node.InnerText = lItem.price2;
                        itemNode.AppendChild(price2Node);
                    }
                    if (!string.IsNullOrEmpty(lItem.price3))
                    {
                        XmlNode price3Node = doc.CreateNode(XmlNodeType.Element, "price3", "");
                        price3Node.InnerText = lItem.price3;
                        itemNode.AppendChild(price3Node);
                    }
                    if (!string.IsNullOrEmpty(lItem.price4))
                    {
                        XmlNode price4Node = doc.CreateNode(XmlNodeType.Element, "price4", "");
                        price4Node.InnerText = lItem.price4;
                        itemNode.AppendChild(price4Node);
                    }
                    if (!string.IsNullOrEmpty(lItem.price5))
                    {
                        XmlNode price5Node = doc.CreateNode(XmlNodeType.Element, "price5", "");
                        price5Node.InnerText = lItem.price5;
                        itemNode.AppendChild(price5Node);
                    }
                    if (!string.IsNullOrEmpty(lItem.price6))
                    {
                        XmlNode price6Node = doc.CreateNode(XmlNodeType.Element, "price6", "");
                        price6Node.InnerText = lItem.price6;
                        itemNode.AppendChild(price6Node);
                    }
                    /*emptytype*/
                    if (lItem.discountSurcharge)
                    {
                        // The flag becomes an empty discountSurcharge element when true and is
                        // left out when false.
                        XmlNode descNode = doc.CreateNode(XmlNodeType.Element, "discountSurcharge", "");
                        itemNode.AppendChild(descNode);
                    }
                }
            }

            /*hashBase64type_NotNull*/
            if (!string.IsNullOrEmpty(transaction.hashTransactionItems))
            {
                // The hash string is written exactly as stored. No hashing or encoding happens
                // here.
                XmlNode hashTransactionItemsNode = doc.CreateNode(XmlNodeType.Element, "hashTransactionItems", "");
                hashTransactionItemsNode.InnerText = transaction.hashTransactionItems;
                transactionNode.AppendChild(hashTransactionItemsNode);
            }
            /*longtype_NotNull*/
            if (!string.IsNullOrEmpty(transaction.seqNoTransaction))
            {
                XmlNode seqNoTransactionNode = doc.CreateNode(XmlNodeType.Element, "seqNoTransaction", "");
                seqNoTransactionNode.InnerText = transaction.seqNoTransaction;
                transactionNode.AppendChild(seqNoTransactionNode);
            }
            // Containers are handled the same way as in reports. The number in each call sets the
            // element name suffix.
            if (transaction.vatContainer1 != null)
            {
                XmlNode vatContainer1Node = CreateVatContainerNode(doc, 1, transaction.vatContainer1);
                transactionNode.AppendChild(vatContainer1Node);
            }
            if (transaction.vatContainer2 != null)
            {
                XmlNode vatContainer2Node = CreateVatContainerNode(doc, 2, transaction.vatContainer2);
                transactionNode.AppendChild(vatContainer2Node);
            }
            if (transaction.vatContainer3 != null)
            {
                XmlNode vatContainer3Node = CreateVatContainerNode(doc, 3, transaction.vatContainer3);
                transactionNode.AppendChild(vatContainer3Node);
            }
            if (transaction.vatContainer4 != null)
            {
                XmlNode vatContainer4Node = CreateVatContainerNode(doc, 4, transaction.vatContainer4);
                transactionNode.AppendChild(vatContainer4Node);
            }
            if (transaction.vatContainer5 != null)
            {
                XmlNode vatContainer5Node = CreateVatContainerNode(doc, 5, transaction.vatContainer5);
                transactionNode.AppendChild(vatContainer5Node);
            }
            if (transaction.vatContainer6 != null)
            {
                XmlNode vatContainer6Node = CreateVatContainerNode(doc, 6, transaction.vatContainer6);
                transactionNode.AppendChild(vatContainer6Node);
            }
            if (!string.IsNullOrEmpty(transaction.sig))
            {
                XmlNode sigNode = doc.CreateNode(XmlNodeType.Element, "sig", "");
                sigNode.InnerText = transaction.sig;
                transactionNode.AppendChild(sigNode);
            }

            return transactionNode;
        }


        /// <summary>
        /// The output is constant and does not depend on Data. Element name "document-infomation"
        /// and version text "1" are written exactly as spelled here.
        /// </summary>
        private static XmlNode CreateDocumentInfoNode(XmlDocument doc)
        {
            XmlNode documentInfoNode = doc.CreateNode(XmlNodeType.Element, "document-infomation", "");

            XmlNode versionNode = doc.CreateNode(XmlNodeType.Element, "version", "");
            versionNode.InnerText = "1";
            documentInfoNode.AppendChild(versionNode);

            return documentInfoNode;
        }

        /// <summary>
        /// Each check reads the timParams argument, but each value comes from this.Data.timParams.
        /// The two are the same object only because SerializeXml passes this.Data.timParams. The
        /// child order is timVersion, tpId, tpIdNo, itemProfile, certificate.
        /// </summary>
        private XmlNode CreateTimParamsNode(XmlDocument doc, DataModel.@params.timParams timParams)
        {
            XmlNode paramsNode = doc.CreateNode(XmlNodeType.Element, "timParams", "");

            /*$timVersiontype*/
            if (!string.IsNullOrEmpty(timParams.timVersion))
            {
                XmlNode timVersion = doc.CreateNode(XmlNodeType.Element, "timVersion", "");
                timVersion.InnerText = this.Data.timParams.timVersion;
                paramsNode.AppendChild(timVersion);
            }

            /*chartype_NotNull*/
            if (!string.IsNullOrEmpty(timParams.tpId))
            {
                XmlNode tpId = doc.CreateNode(XmlNodeType.Element, "tpId", "");
                tpId.InnerText = this.Data.timParams.tpId;
                paramsNode.AppendChild(tpId);
            }

            /*chartype_NotNull*/
            if (!string.IsNullOrEmpty(timParams.tpIdNo))
            {
                XmlNode tpIdNo = doc.CreateNode(XmlNodeType.Element, "tpIdNo", "");
                tpIdNo.InnerText = this.Data.timParams.tpIdNo;
                paramsNode.AppendChild(tpIdNo);
            }

            /*$itemprofiletype*/
            if (!string.IsNullOrEmpty(timParams.itemProfile))
            {
                XmlNode itemProfile = doc.CreateNode(XmlNodeType.Element, "itemProfile", "");
                itemProfile.InnerText = this.Data.timParams.itemProfile;
                paramsNode.AppendChild(itemProfile);
            }
            /*hashtype*/
            if (!string.IsNullOrEmpty(timParams.certificate))
            {
                XmlNode certificate = doc.CreateNode(XmlNodeType.Element, "certificate", "");
                certificate.InnerText = this.Data.timParams.certificate;
                paramsNode.AppendChild(certificate);
            }

            return paramsNode;
        }

        /// <summary>
        /// Returns null for a null container. Every caller checks for null first, so null is never
        /// appended. Boolean flags become empty elements, and some field names differ from the
        /// element names written.
        /// </summary>
        private static XmlNode CreateVatContainerNode(XmlDocument pDocument, int pID, vatContainer pContainer)
        {
            if (pContainer == null)
            {
                return null;
            }

            // For example, pID 3 gives the element name "containerVat3".
            string lContainerName = "containerVat" + pID;
            XmlNode vatContainer = pDocument.CreateNode(XmlNodeType.Element, lContainerName, "");

            /*decimaltype_NotNull*/
            if (!string.IsNullOrEmpty(pContainer.turnover))
            {
                XmlNode turnoverNode = pDocument.CreateNode(XmlNodeType.Element, "turnover", "");
                turnoverNode.InnerText = pContainer.turnover;
                vatContainer.AppendChild(turnoverNode);
            }
            /*decimaltype_NotNull*/
            if (!string.IsNullOrEmpty(pContainer.negativeTurnover))
            {
                // The negativeTurnover field is written under the element name turnoverNeg.
                XmlNode turnoverNegNode = pDocument.CreateNode(XmlNodeType.Element, "turnoverNeg", "");
                turnoverNegNode.InnerText = pContainer.negativeTurnover;
                vatContainer.AppendChild(turnoverNegNode);
            }
            /*decimaltype_NotNull*/
            if (!string.IsNullOrEmpty(pContainer.vat))
            {
                XmlNode vatNode = pDocument.CreateNode(XmlNodeType.Element, "vat", "");
                vatNode.InnerText = pContainer.vat;
                vatContainer.AppendChild(vatNode);
            }
            /*decimaltype_NotNull*/
            if (!string.IsNullOrEmpty(pContainer.vatRate))
            {
                XmlNode vatRateNode = pDocument.CreateNode(XmlNodeType.Element, "vatRate", "");
                vatRateNode.InnerText = pContainer.vatRate;
                vatContainer.AppendChild(vatRateNode);
            }
            /*emptytype*/
            if (pContainer.vatChanged)
            {
                // The vatChanged flag is written as an empty vatChange element.
                XmlNode vatChangeNode = pDocument.CreateNode(XmlNodeType.Element, "vatChange", "");
                vatContainer.AppendChild(vatChangeNode);
            }
            /*emptytype*/
            if (pContainer.overflow)
            {
                XmlNode overflowNode = pDocument.CreateNode(XmlNodeType.Element, "overflow", "");
                vatContainer.AppendChild(overflowNode);
            }

            return vatContainer;
        }

    }
}
