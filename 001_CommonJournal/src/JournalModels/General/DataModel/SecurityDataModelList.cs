/*
 * Holds the security data models of a journal set and finds the one whose data producer serial
 * matches a TSE serial, to interpret signature counter ranges and resolve log message links.
 * ResolveLogMessageLinks2LogMessages first interprets the models over the signature counter spans
 * its links need, then looks each link up by serial and counter. A background worker offers the
 * same single-link lookup off the calling thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using CytaNex.LogMessages;
using Common_Journal.General;
using CytaNex.IF.LogMessageLink;
using Common_Journal.JournalModels.General.Interpreter.JournalMetadata.Producer;

namespace Common_Journal.JournalModels.General.DataModel
{
    public class SecurityDataModelList : List<ASecurityDataModel>
    {
        private BackgroundWorker mLogMessageFinder;

        /// <summary>
        /// Created on first read; its DoWork handler expects a LogMessageLink as argument and
        /// leaves the result unset when the argument is null.
        /// </summary>
        public BackgroundWorker LogMessageFinder
        {
            get
            {
                if (mLogMessageFinder == null)
                {
                    mLogMessageFinder = new BackgroundWorker();
                    mLogMessageFinder.DoWork += FindLogMessageDoWork;
                }
                return mLogMessageFinder;
            }
        }

        /// <summary>
        /// Each range is applied to the first model with a matching serial only, limited to the
        /// signature counters From SigCounterMin To SigCounterMax; ranges whose serial matches no
        /// model are skipped.
        /// </summary>
        public void Interprete(LogMessageRangeList pRange)
        {
            if (pRange != null)
            {
                foreach (LogMessageRange logMessageRange in pRange)
                {
                    var security = GetSecurityByLogMessageRange(logMessageRange);
                    if (security != null)
                    {
                        var para = new InterpretationParameter
                        {
                            IDFilter = new NumberRange { From = logMessageRange.SigCounterMin, To = logMessageRange.SigCounterMax }
                        };
                        security.Interpret(para);
                    }
                }
            }
        }

        /// <summary>
        /// The target directory is created first so each model's CopyTo can write into it.
        /// </summary>
        public void CopyTo(string pDirectory)
        {
            if (!Directory.Exists(pDirectory))
            {
                Directory.CreateDirectory(pDirectory);
            }
            foreach (var aSecurityDataModel in this)
            {
                aSecurityDataModel.CopyTo(pDirectory);
            }
        }

        private void FindLogMessageDoWork(object pSender, DoWorkEventArgs pE)
        {
            if ((pE == null) || (pE.Argument == null))
            {
                return;
            }
            // A non-LogMessageLink argument becomes null here, and GetLogMessageByLink then
            // returns null as the result.
            var link = pE.Argument as LogMessageLink;
            pE.Result = GetLogMessageByLink(link);
        }

        public SecurityDataModelList GetSecurityByLogMessageRanges(LogMessageRangeList pRanges)
        {
            var list = new SecurityDataModelList();
            foreach (var model in this)
            {
                var info = model.GetDataProducer();
                if (pRanges.ContainsTSE(info.Serial))
                {
                    list.Add(model);
                }
            }
            return list;
        }

        private ASecurityDataModel GetSecurityByLogMessageRange(LogMessageRange pLogMessageRange)
        {
            foreach (var securityDataModel in this)
            {
                var info = securityDataModel.GetDataProducer();
                if (pLogMessageRange.SerialTSE == info.Serial)
                {
                    return securityDataModel;
                }
            }
            return null;
        }

        public LogMessage GetLogMessageByLink(LogMessageLink pLink)
        {
            if ((pLink == null) || (pLink.TSESerial == null))
            {
                return null;
            }
            // The link's serial is converted with ToHexadecimalString to compare it with each
            // producer's serial string; the first model with a matching serial that has a message
            // for the counter wins, and later models with the same serial are tried when earlier
            // ones return null.
            var searchTSESerial = pLink.TSESerial.ToHexadecimalString();
            foreach (var securityDataModel in this)
            {
                if (securityDataModel != null)
                {
                    var info = securityDataModel.GetDataProducer();
                    if (info != null)
                    {
                        var dataSerial = info.Serial;
                        if (searchTSESerial == dataSerial)
                        {
                            var message = securityDataModel.GetLogMessageBySignatureCounter(pLink.SignatureCounter);
                            if (message != null)
                            {
                                return message;
                            }
                        }
                    }
                }
            }
            return null;
        }

        public LogMessages ResolveLogMessageLinks2LogMessages(LogMessageLinkList pLogMessageLinks)
        {
            var logMessages = new LogMessages();
            if (pLogMessageLinks == null)
            {
                return logMessages;
            }

            // All ranges are interpreted before any lookup; each group of models sharing a range's
            // serial receives the whole range list, and its Interprete picks the ranges matching
            // its own serials.
            var ranges = pLogMessageLinks.GetSignatureCounterRangeByTSE();
            foreach (var logMessageRange in ranges)
            {
                GetSecurityBySerial(logMessageRange.SerialTSE).Interprete(ranges);
            }

            foreach (var logMessageLink in pLogMessageLinks)
            {
                var han = GetLogMessageByLink(logMessageLink);
                // Null results are added too, so the result keeps one entry per link in link
                // order.
                logMessages.Add(han);
            }
            return logMessages;
        }

        /// <summary>
        /// Only models whose producer info is a TSEInfo are considered; unlike
        /// GetSecurityByLogMessageRange this returns every match, possibly none.
        /// </summary>
        public SecurityDataModelList GetSecurityBySerial(string pSerial)
        {
            var list = new SecurityDataModelList();
            foreach (var aSecurityDataModel in this)
            {
                var info = aSecurityDataModel.GetDataProducer() as TSEInfo;
                if ((info != null) && (info.Serial == pSerial))
                {
                    list.Add(aSecurityDataModel);
                }
            }
            return list;
        }
    }
}
