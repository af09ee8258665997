/*
 * Pulls master and voucher data from Tally by building XML export requests, sending them through
 * TallyODBCManager.SendRequest and parsing the replies into Company and TallyItem lists. Each
 * master read fills an ImportPara, and prepareImportRequest turns it into an ENVELOPE with a TDL
 * collection definition. XMLFromTally then sends that request, strips characters XML cannot hold
 * and loads the reply with whitespace nodes dropped. Voucher pulls instead return the raw reply
 * together with the request XML. Error handling differs per method: some log and return what they
 * have, some rethrow TallyConnectionException, and some let every exception pass.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;

namespace ExcelToTally
{
    public class PullTallyDataManager
    {
        /// <summary>
        /// Public switch passed to SendRequest by both GetCompany requests; every other method here
        /// passes a fixed value instead.
        /// </summary>
        public bool doNotThrowError;
        /// <summary>
        /// Timeout in milliseconds given to every SendRequest call this instance makes; it is set
        /// once in the constructor.
        /// </summary>
        private readonly int tallyTimeoutMs;

        /// <summary>
        /// Reserved bank group names, matched without regard to case. GetBankGroupNames copies this
        /// set before adding to it, so the shared static set is only read.
        /// </summary>
        private static readonly HashSet<string> BankRelatedGroups = new HashSet<string>(
            StringComparer.OrdinalIgnoreCase)
        {
            "Bank Accounts",
            "Bank OCC A/c",
            "Bank OD A/c"
        };

        /// <summary>
        /// The default of 600000 ms gives each request ten minutes.
        /// </summary>
        public PullTallyDataManager(int timeout = 600000)
        {
            tallyTimeoutMs = timeout;
        }

        /// <summary>
        /// Builds the company list from two requests: one for name, PIN code and state, and one for
        /// tax units, whose entries are paired with companies by position. A null company reply
        /// yields an empty list. Any exception is logged and the companies built so far are
        /// returned, so a partly filled list can come back.
        /// </summary>
        public List<Company> GetCompany()
        {
            var company = new List<Company>();

            try
            {
                ImportPara companyPara = new ImportPara()
                {
                    CollectionID = "Company",
                    Methods = new List<string> { "Name", "PINCode", "StateName" },
                    Type = "Company",
                };

                var companyXmlDoc = XMLFromTally(companyPara, doNotThrowError);

                if (companyXmlDoc == null)
                {
                    return new List<Company>();
                }

                ImportPara taxUnitPara = new ImportPara()
                {
                    CollectionID = "TaxUnit",
                    Methods = new List<string> { "GSTEInvBillFromPlace" },
                    Type = "TaxUnit"
                };

                // A null tax unit reply does not stop the method; the companies are still
                // returned, only without Place or GSTNo.
                var taxUnitXmlDoc = XMLFromTally(taxUnitPara, doNotThrowError);


                if (companyXmlDoc != null)
                {
                    foreach (XmlNode companyXmlNode in companyXmlDoc.SelectNodes("ENVELOPE/BODY/DATA/COLLECTION/COMPANY"))
                    {
                        Company temp = new Company();

                        // Child elements are matched by their upper-cased name, so NAME, Name and
                        // name all reach the same case; any other child is ignored.
                        foreach (XmlNode node in companyXmlNode)
                        {
                            switch (node.Name.ToUpper())
                            {
                                case "NAME":
                                    temp.Name = node.InnerText.Replace(Environment.NewLine, string.Empty);
                                    break;
                                case "PINCODE":
                                    temp.PinCode = node.InnerText;
                                    break;
                                case "STATENAME":
                                    // A state containing "Not Applicable" is blanked so that
                                    // ResolveState later derives it from the GST number.
                                    if (!string.IsNullOrEmpty(node.InnerText) && node.InnerText.Contains("Not Applicable"))
                                    {
                                        temp.StateName = string.Empty;
                                    }
                                    else
                                    {
                                        temp.StateName = node.InnerText;
                                    }
                                    break;
                            }
                        }
                        company.Add(temp);
                    }

                    Logger.LogException(string.Format("GetCompany: company count={0}, taxUnitXmlDoc={1}", company.Count, taxUnitXmlDoc == null ? "null" : "loaded"));

                    if (taxUnitXmlDoc != null)
                    {
                        XmlNodeList gstInvBillFromPlaceNodes = taxUnitXmlDoc.SelectNodes("ENVELOPE/BODY/DATA/COLLECTION/TAXUNIT/GSTEINVBILLFROMPLACE");
                        Logger.LogException(string.Format("GetCompany: GSTEINVBILLFROMPLACE node count={0}", gstInvBillFromPlaceNodes.Count));
                        // The n-th bill-from place goes to the n-th company. When tax units
                        // outnumber companies, the extra values are logged and skipped rather than
                        // indexing past the list: 3 places and 2 companies fill companies 0 and 1
                        // and log index 2.
                        int i = 0;
                        foreach (XmlNode taxUnitXmlNode in gstInvBillFromPlaceNodes)
                        {
                            if (i >= company.Count)
                            {
                                Logger.LogException(string.Format("GetCompany: skipping Place assignment at index={0}, companies.Count={1}, value='{2}'", i, company.Count, taxUnitXmlNode.InnerText));
                                i++;
                                continue;
                            }
                            company[i].Place = taxUnitXmlNode.InnerText;
                            i++;
                        }

                        {
                            // Every tax unit is counted here so the index lines up with the
                            // company list; only tax units used for GST supply a GST number.
                            XmlNodeList gstRegNumberNodes = taxUnitXmlDoc.SelectNodes("ENVELOPE/BODY/DATA/COLLECTION/TAXUNIT");
                            Logger.LogException(string.Format("GetCompany: GSTREGNUMBER node count={0}", gstRegNumberNodes.Count));
                            // The counter is reset so this second pass again pairs tax unit n with
                            // company n, independently of the place pass.
                            i = 0;
                            foreach (XmlNode taxUnitXmlNode in gstRegNumberNodes)
                            {
                                if (i >= company.Count)
                                {
                                    Logger.LogException(string.Format("GetCompany: skipping GSTNo assignment at index={0}, companies.Count={1}, value='{2}'", i, company.Count, taxUnitXmlNode.InnerText));
                                    i++;
                                    continue;
                                }
                                // The predicate checks the USEDFOR child of the same TAXUNIT. When
                                // it is not 'GST', the result is null and that company's GSTNo
                                // stays unset.
                                XmlNode gstRegNumberNode = taxUnitXmlNode.SelectSingleNode("GSTREGNUMBER[../USEDFOR='GST']");
                                if (gstRegNumberNode != null)
                                {
                                    company[i].GSTNo = gstRegNumberNode.InnerText;
                                }
                                i++;
                            }
                        }
                    }

                    // Runs only after GSTNo has been filled, because missing states are derived
                    // from it.
                    ResolveState(company);
                }
            }
            catch (Exception ex)
            {
                // Every failure is logged here and not rethrown, including a connection or parse
                // failure wrapped by XMLFromTally, unlike GetStockItems.
                Logger.LogException(ex, "Failed to get company data from Tally", LogLevel.Error);
            }

            return company;
        }

        /// <summary>
        /// Only companies whose StateName is null or empty are changed; a state read from the reply
        /// is never overwritten.
        /// </summary>
        private static void ResolveState(List<Company> companies)
        {
            foreach (var company in companies)
            {
                if (string.IsNullOrEmpty(company.StateName))
                {
                    company.StateName = StateManager.GetStateNameFromGSTIN(company.GSTNo);
                }
            }
        }

        /// <summary>
        /// Reads stock item names and aliases. A TallyConnectionException, including an unreadable
        /// reply wrapped by XMLFromTally, reaches the caller; any other exception is logged and the
        /// items read so far are returned.
        /// </summary>
        public List<TallyItem> GetStockItems()
        {
            var lst = new List<TallyItem>();
            try
            {
                ImportPara para = new ImportPara()
                {
                    CollectionID = "Remote StockItem Coll",
                    Methods = new List<string> { "Name" },
                    Type = "StockItem",
                };

                var xmldoc = XMLFromTally(para, false);
                if (xmldoc != null)
                {
                    foreach (var item in xmldoc.SelectNodes("ENVELOPE/BODY/DATA/COLLECTION/STOCKITEM"))
                    {
                        // Name and alias are taken by position, as the first and second children
                        // of the first child of the item's last child node. Because whitespace
                        // nodes are dropped at load, indentation text does not shift these
                        // positions.
                        var tallyItemNode = ((XmlNode)item).LastChild.FirstChild.ChildNodes;
                        if (tallyItemNode != null)
                        {
                            var name = tallyItemNode[0].InnerText;
                            name = name.Replace(Environment.NewLine, string.Empty);

                            var alias = string.Empty;
                            // An item with a single name child gets an empty alias.
                            if (tallyItemNode.Count > 1)
                            {
                                alias = tallyItemNode[1].InnerText;
                            }

                            var tallyItem = new TallyItem
                            {
                                Name = name,
                                Alias = alias
                            };

                            lst.Add(tallyItem);
                        }
                    }
                }
            }
            catch (TallyConnectionException)
            {
                throw;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to get stock items from Tally", LogLevel.Error);
            }

            return lst;
        }

        /// <summary>
        /// Reads ledgers with name, parent group, address lines and mailing name, plus the GSTIN
        /// when GST detection is enabled. There is no try block, so any exception, including a
        /// wrapped connection or parse failure, reaches callers such as GetBankLedgers.
        /// </summary>
        public List<TallyItem> GetLedgers()
        {
            ImportPara para = new ImportPara()
            {
                CollectionID = "Remote Ledger Coll",
                Methods = new List<string> { "Name", "PARENT", "ADDRESS.LIST", "LEDGSTREGDETAILS.LIST", "MAILINGNAME" },
                Type = "Ledger",
            };

            var xmldoc = XMLFromTally(para, false);
            var lst = new List<TallyItem>();

            if (xmldoc != null)
            {
                foreach (XmlNode item in xmldoc.SelectNodes("ENVELOPE/BODY/DATA/COLLECTION/LEDGER"))
                {
                    TallyItem tallyItem= new TallyItem();
                    // Indexing SelectNodes past its end yields null, so a ledger without
                    // ADDRESS.LIST adds no lines. Otherwise each child element adds one address
                    // line, in document order.
                    var addressNode = item.SelectNodes("ADDRESS.LIST")[0];
                    
                    if (addressNode != null)
                    {
                        foreach (XmlNode node in addressNode.ChildNodes)
                        {
                            tallyItem.Address.Add(node.InnerText);
                        }
                    }

                    tallyItem.MailingName = GetMailingName(item);

                    // The GSTIN is read only when the setting is on, and the first GSTIN child of
                    // the first LEDGSTREGDETAILS.LIST wins.
                    if (AppInfo.AppSettings.IsGstDetectionEnabled)
                    {
                        var gstNode = item.SelectNodes("LEDGSTREGDETAILS.LIST")[0];

                        if (gstNode != null)
                        {
                            foreach (XmlNode childNode in gstNode.ChildNodes)
                            {
                                if (childNode.Name == "GSTIN")
                                {
                                    tallyItem.GSTNo = childNode.InnerText;
                                    break;
                                }
                            }
                        }
                    }

                    tallyItem.Group = GetNodeText("PARENT", item);

                    // Names are assigned by position: the first NAME becomes Name, the second
                    // becomes Alias, and any further names are ignored. The Corrected copies drop
                    // Environment.NewLine sequences, so a name broken over two lines is joined
                    // with no space.
                    var nameListNode = item.SelectNodes("LANGUAGENAME.LIST/NAME.LIST")[0];
                    var i = 0;

                    foreach (XmlNode childNode in nameListNode.ChildNodes)
                    {
                        if (i == 0)
                        {
                            tallyItem.Name = childNode.InnerText;
                            tallyItem.NameCorrected = tallyItem.Name.Replace(Environment.NewLine, string.Empty);
                        }

                        if (i == 1)
                        {
                            tallyItem.Alias = childNode.InnerText;
                            tallyItem.AliasCorrected = tallyItem.Alias.Replace(Environment.NewLine, string.Empty);
                        }

                        i++;
                    }

                    lst.Add(tallyItem);
                }
            }

            return lst;
        }

        /// <summary>
        /// Returns the reserved bank group names plus every group whose direct parent is one of
        /// them. Parents are compared with the reserved set rather than the growing result, so a
        /// group two levels below a reserved group is not added. If reading groups throws, a
        /// warning is logged and only the reserved names are returned.
        /// </summary>
        public HashSet<string> GetBankGroupNames()
        {
            var bankGroupNames = new HashSet<string>(BankRelatedGroups, StringComparer.OrdinalIgnoreCase);

            try
            {
                var groups = GetGroups();

                foreach (var group in groups)
                {
                    // A null parent is compared as an empty string, which never matches a reserved
                    // name.
                    if (BankRelatedGroups.Contains(group.Group ?? string.Empty))
                    {
                        bankGroupNames.Add(group.Name);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to resolve bank sub-groups from Tally; using reserved bank groups only", LogLevel.Warning);
            }

            return bankGroupNames;
        }

        /// <summary>
        /// Keeps ledgers whose parent group is in the bank set and sorts them by Name in default
        /// string order. Errors from GetLedgers are not caught here, while a failure reading groups
        /// only narrows the set to the reserved names.
        /// </summary>
        public List<TallyItem> GetBankLedgers()
        {
            var bankGroupNames = GetBankGroupNames();

            return GetLedgers()
                .Where(l => bankGroupNames.Contains(l.Group ?? string.Empty))
                .OrderBy(l => l.Name)
                .ToList();
        }

        private string GetMailingName(XmlNode node)
        {
            var mailingName = string.Empty;
            // Takes the first non-empty value of: MAILINGNAME.LIST text, MAILINGNAME text, the
            // text of the first child of the first LANGUAGENAME.LIST, and finally the value of the
            // node's first attribute.
            mailingName = GetNodeText("MAILINGNAME.LIST", node);

            if (string.IsNullOrEmpty(mailingName))
            {
                mailingName = GetNodeText("MAILINGNAME", node);
            }

            if (string.IsNullOrEmpty(mailingName))
            {
                var nameNodes = node.SelectNodes("LANGUAGENAME.LIST");

                if (nameNodes.Count > 0)
                {
                    mailingName = nameNodes[0].ChildNodes[0].InnerText;
                }
            }

            if (string.IsNullOrEmpty(mailingName))
            {
                // Reached only when every element source is empty; the node must carry at least
                // one attribute at this point.
                mailingName = node.Attributes[0].Value;
            }

            return mailingName;
        }

        /// <summary>
        /// Returns the inner text of the first node matching an XPath relative to node. When
        /// nothing matches, the list indexer yields null and an empty string is returned.
        /// </summary>
        private string GetNodeText(string nodeName, XmlNode node)
        {
            var element = node.SelectNodes(nodeName)[0];
            var text = string.Empty;

            if (element != null)
            {
                text = element.InnerText;
            }

            return text;
        }

        /// <summary>
        /// Reads each group's first name and its parent. A group with no
        /// LANGUAGENAME.LIST/NAME.LIST, or an empty one, is skipped. A missing PARENT gives an
        /// empty Group, which GetBankGroupNames treats as no match. No exception is caught here.
        /// </summary>
        public List<TallyItem> GetGroups()
        {
            ImportPara para = new ImportPara()
            {
                CollectionID = "Remote Group Coll",
                Methods = new List<string> { "Name", "PARENT" },
                Type = "Group"
            };

            var xmldoc = XMLFromTally(para, false);
            var lst = new List<TallyItem>();

            if (xmldoc != null)
            {
                foreach (XmlNode groupNode in xmldoc.SelectNodes("ENVELOPE/BODY/DATA/COLLECTION/GROUP"))
                {
                    var nameListNode = groupNode.SelectSingleNode("LANGUAGENAME.LIST/NAME.LIST");
                    if (nameListNode == null || nameListNode.ChildNodes.Count == 0)
                        continue;

                    var name = nameListNode.ChildNodes[0].InnerText;
                    var parent = GetNodeText("PARENT", groupNode);
                    var tallyItem = new TallyItem
                    {
                        Name = name,
                        Alias = string.Empty,
                        Group = parent
                    };

                    lst.Add(tallyItem);
                }
            }

            return lst;
        }

        /// <summary>
        /// Follows the same error rule as GetStockItems: connection failures reach the caller, and
        /// anything else is logged while the partial list is returned.
        /// </summary>
        public List<TallyItem> GetUnits()
        {
            var lst = new List<TallyItem>();
            try
            {
                ImportPara para = new ImportPara()
                {
                    CollectionID = "Remote Unit Coll",
                    Methods = new List<string> { "Name" },
                    Type = "Unit",
                };

                var xmldoc = XMLFromTally(para, false);

                if (xmldoc != null)
                {
                    foreach (XmlNode unitNode in xmldoc.SelectNodes("ENVELOPE/BODY/DATA/COLLECTION/UNIT"))
                    {
                        if (unitNode != null)
                        {
                            // The name is the whole text under the UNIT element, with newline
                            // sequences then removed.
                            var unitname = unitNode.InnerText;
                            unitname = unitname.Replace(Environment.NewLine, string.Empty);

                            var tallyItem = new TallyItem()
                            {
                                Name = unitname,
                            };

                            lst.Add(tallyItem);
                        }
                    }
                }
            }
            catch (TallyConnectionException)
            {
                throw;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to get units from Tally", LogLevel.Error);
            }
            return lst;
        }

        /// <summary>
        /// Get Stock Groups from Tally using ODBC
        /// </summary>
        /// <returns></returns>
        public List<TallyItem> GetStockGroups()
        {
            ImportPara para = new ImportPara()
            {
                CollectionID = "Remote StockGroup Coll",
                Methods = new List<string> { "Name" },
                Type = "StockGroup"
            };

            List<TallyItem> lst = new List<TallyItem>();

            var xmldoc = XMLFromTally(para, false);

            if (xmldoc != null)
            {
                foreach (var item in xmldoc.SelectNodes("ENVELOPE/BODY/DATA/COLLECTION/STOCKGROUP"))
                {
                    var tallyItemNode = ((XmlNode)item).LastChild.FirstChild.ChildNodes;
                    if (tallyItemNode != null)
                    {
                        // Only the first name child is read, using the same position rule as
                        // GetStockItems. Alias and Group are always empty for stock groups.
                        var name = tallyItemNode[0].InnerText;

                        var alias = string.Empty;
                        var group = string.Empty;

                        var tallyItem = new TallyItem
                        {
                            Name = name,
                            Alias = alias,
                            Group = group
                        };

                        lst.Add(tallyItem);
                    }
                }
            }

            return lst;
        }

        /// <summary>
        /// Get Voucher Types from Tally using ODBC
        /// </summary>
        /// <returns>List of voucher types by name</returns>
        public List<TallyItem> GetVoucherTypes()
        {
            ImportPara para = new ImportPara()
            {
                CollectionID = "Remote VOUCHERTYPE Coll",
                Methods = new List<string> { "Name" },
                Type = "VOUCHERTYPE"
            };

            List<TallyItem> lst = new List<TallyItem>();

            var xmldoc = XMLFromTally(para, false);

            if (xmldoc == null)
            {
                return lst;
            }

            foreach (var item in xmldoc.SelectNodes("ENVELOPE/BODY/DATA/COLLECTION/VOUCHERTYPE"))
            {
                // Each entry's name is read using the same position rule as GetStockItems.
                var tallyItemNode = ((XmlNode)item).LastChild.FirstChild.ChildNodes;
                if (tallyItemNode != null)
                {
                    var name = tallyItemNode[0].InnerText;
                    var alias = string.Empty;
                    var group = string.Empty; // Voucher type parent/group is not fetched in this method
                    var tallyItem = new TallyItem
                    {
                        Name = name,
                        Alias = alias,
                        Group = group
                    };

                    lst.Add(tallyItem);
                }
            }

            return lst;
        }

        /// <summary>
        /// Pulls a flat name set for one master type. Returns null when Tally could not be read,
        /// so callers can fail closed instead of treating an empty set as “no duplicates”.
        /// </summary>
        public HashSet<string> GetMasterNames(string masterType)
        {
            // The collection name is built from the master type, so "Ledger" gives "Remote Ledger
            // Names" and each type gets its own collection definition.
            ImportPara para = new ImportPara()
            {
                CollectionID = "Remote " + masterType + " Names",
                Methods = new List<string> { "Name" },
                Type = masterType,
            };

            XmlDocument xmldoc;
            try
            {
                // Only TallyConnectionException is turned into null here; any other exception
                // passes to the caller.
                xmldoc = XMLFromTally(para, true);
            }
            catch (TallyConnectionException ex)
            {
                Logger.LogException(ex, "Could not read existing " + masterType + " names from Tally", LogLevel.Warning);
                return null;
            }

            // An empty reply is treated as unreadable as well.
            if (xmldoc == null)
            {
                return null;
            }

            var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            // Every child of the collection is taken whatever its element name, so the same
            // parsing works for any master type. Names come from the NAME attribute and from every
            // NAME element below it, so aliases land in the same set.
            var nameNodes = xmldoc.SelectNodes("ENVELOPE/BODY/DATA/COLLECTION/*");

            foreach (XmlNode node in nameNodes)
            {
                AddMasterName(names, node.Attributes["NAME"]?.Value);

                foreach (XmlNode childNameNode in node.SelectNodes(".//NAME"))
                {
                    AddMasterName(names, childNameNode.InnerText);
                }
            }

            return names;
        }

        private static void AddMasterName(HashSet<string> names, string value)
        {
            // Null, empty and whitespace-only values are dropped. Others are trimmed first, so "
            // Cash " and "cash" give one entry in the case-insensitive set.
            if (!string.IsNullOrWhiteSpace(value))
            {
                names.Add(value.Trim());
            }
        }

        /// <summary>
        /// Pull Vouchers from Tally using one of three pull methods.
        /// </summary>
        /// <param name="request">Request describing the voucher type or ledger and date range.</param>
        /// <returns>
        /// The Tally XML response and the exact request that produced it.
        /// </returns>
        public VoucherPullResult GetVouchers(VoucherPullRequest request)
        {
            // The reply is returned as text along with the request; unlike master reads, it is
            // neither cleaned nor parsed here.
            string reqXml = CreateVoucherPullRequestXml(request);
            string response = TallyODBCManager.SendRequest(reqXml, tallyTimeoutMs, false);

            if (string.IsNullOrEmpty(response))
            {
                // An empty response is reported instead of returning blank rows.
                throw new TallyConnectionException(
                    TallyErrorType.ConnectionFailed,
                    "Tally returned no response. Select a Tally company and check that Tally is running.",
                    null);
            }

            return new VoucherPullResult(reqXml, response);
        }

        private string CreateVoucherPullRequestXml(VoucherPullRequest request)
        {
            // A ledger pull takes priority whatever Method says. Otherwise Collection builds a TDL
            // collection filtered by voucher type name, and any other method requests the Voucher
            // Register report.
            if (request.IsLedgerPull)
            {
                return CreateLedgerVoucherRequest(request);
            }

            if (request.Method == VoucherPullMethod.Collection)
            {
                // The voucher type name is placed between double quotes in the filter formula, so
                // Sales gives $VoucherTypeName = "Sales". The empty Methods list makes
                // CollectionBlock fetch every field.
                ImportPara para = new ImportPara()
                {
                    CollectionID = "Remote Voucher Pull Coll",
                    Type = "Voucher",
                    Methods = new List<string>(),
                    Filter = $"$VoucherTypeName = \"{request.Name}\"",
                    FromDate = request.FromDate,
                    ToDate = request.ToDate,
                };

                return prepareImportRequest(para);
            }

            return CreateVoucherRequest(request);
        }

        /// <summary>
        /// Builds the request that pulls vouchers of one ledger within a date range.
        /// </summary>
        /// <param name="request">Request holding the ledger name and date range</param>
        /// <returns>Request XML for Tally</returns>
        private static string CreateLedgerVoucherRequest(VoucherPullRequest request)
        {
            // CHILDOF names the ledger whose vouchers are collected, and the empty Methods list
            // fetches every field. The request's dates are plain DateTime values, so both are
            // always set and the range is always written.
            ImportPara para = new ImportPara
            {
                CollectionID = "Remote Ledger Voucher Pull Coll",
                Type = "Vouchers : Ledger",
                ChildOf = request.Name,
                Methods = new List<string>(),
                FromDate = request.FromDate,
                ToDate = request.ToDate
            };
            return prepareImportRequest(para);
        }

        private string CreateVoucherRequest(VoucherPullRequest request)
        {
            // Requests a report rather than a collection. The date range and voucher type name go
            // in as static variables, and no TDL block is sent.
            return ImportToTallyRequest(writer =>
            {
                writer.WriteStartElement("ENVELOPE");

                XMLHeaderBlock(writer, "Data", "Voucher Register");

                writer.WriteStartElement("BODY");
                writer.WriteStartElement("DESC");
                writer.WriteStartElement("STATICVARIABLES");

                AppendCurrentCompany(writer);
                AppendDateRange(writer, request.FromDate, request.ToDate);
                WriteElement(writer, "VOUCHERTYPENAME", request.Name);

                // These close STATICVARIABLES, DESC and BODY in that order; the final close ends
                // ENVELOPE.
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndElement();

                writer.WriteEndElement();
            });
        }

        /// <summary>
        /// Common request preparer for ODBC import calls.
        /// </summary>
        private static string prepareImportRequest(ImportPara importpara)
        {
            // Writes HEADER, then the static variables under BODY/DESC, then the TDL collection
            // definition. The header ID and the COLLECTION NAME both come from CollectionID, so
            // they always agree.
            return ImportToTallyRequest(writer =>
            {
                writer.WriteStartElement("ENVELOPE");
                XMLHeaderBlock(writer, "COLLECTION", importpara.CollectionID);
                writer.WriteStartElement("BODY");
                writer.WriteStartElement("DESC");
                writer.WriteStartElement("STATICVARIABLES");

                AppendCurrentCompany(writer);

                // A range is written only when both dates are set; a single date on its own is
                // dropped.
                if (importpara.FromDate.HasValue && importpara.ToDate.HasValue)
                {
                    AppendDateRange(writer, importpara.FromDate.Value, importpara.ToDate.Value);
                }

                // Closing STATICVARIABLES here places TDL beside it inside DESC. The five closes
                // below end TDLMESSAGE, TDL, DESC, BODY and ENVELOPE.
                writer.WriteEndElement();
                writer.WriteStartElement("TDL");
                writer.WriteStartElement("TDLMESSAGE");
                CollectionBlock(writer, importpara);

                // The formula is defined exactly when CollectionBlock references it, because both
                // test the same Filter value.
                if (!string.IsNullOrEmpty(importpara.Filter))
                {
                    FormulasBlock(writer, importpara.Filter);
                }

                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndElement();
            });
        }

        /// <summary>
        /// Sends the request built from the parameters and returns the parsed reply, or null when
        /// the reply is null or empty. Invalid characters are stripped before loading. If the XML
        /// is still malformed, the XmlException is wrapped as an InvalidResponse
        /// TallyConnectionException, so methods that rethrow that type also pass parse failures on.
        /// </summary>
        private XmlDocument XMLFromTally(ImportPara companyPara, bool doNotThrowError = false)
        {
            string xmlString = TallyODBCManager.SendRequest(prepareImportRequest(companyPara), tallyTimeoutMs, doNotThrowError);
            if (string.IsNullOrEmpty(xmlString))
            {
                return null;
            }

            xmlString = RemoveInvalidXmlChars(xmlString);

            XmlDocument doc;
            try
            {
                doc = LoadXmlDocument(xmlString);
            }
            catch (XmlException ex)
            {
                throw new TallyConnectionException(TallyErrorType.InvalidResponse, "Tally returned an unreadable response. Try fetching a smaller data set.", ex);
            }

            return doc;
        }

        private static XmlDocument LoadXmlDocument(string xmlString)
        {
            XmlDocument doc = new XmlDocument();
            using (StringReader strreader = new StringReader(xmlString))
            {
                using (XmlTextReader xmr = new XmlTextReader(strreader))
                {
                    xmr.Namespaces = false; // ignore namespaces
                    // Dropping whitespace nodes keeps positional reads such as
                    // LastChild.FirstChild and ChildNodes[0] pointing at content rather than at
                    // indentation.
                    xmr.WhitespaceHandling = WhitespaceHandling.None;
                    // External resources referenced by the reply are not fetched while loading.
                    xmr.XmlResolver = null;
                    doc.Load(xmr);
                }
            }
            return doc;
        }

        /// <summary>
        /// Runs the supplied writer callback and returns the resulting text. The XmlWriter is
        /// disposed, which flushes its output, before the StringWriter is read; reading inside the
        /// inner block could miss buffered content. Fragment conformance with no declaration lets
        /// the request start directly at ENVELOPE.
        /// </summary>
        private static string ImportToTallyRequest(Action<XmlWriter> writeRequest)
        {
            XmlWriterSettings settings = new XmlWriterSettings
            {
                ConformanceLevel = ConformanceLevel.Fragment,
                OmitXmlDeclaration = true,
                Indent = true
            };

            using (StringWriter sw = new StringWriter())
            {
                using (XmlWriter writer = XmlWriter.Create(sw, settings))
                {
                    writeRequest(writer);
                }
                return sw.ToString();
            }
        }

        private static void CollectionBlock(XmlWriter writer, ImportPara para)
        {
            // Writes TYPE, then CHILDOF when a parent is given, then FETCH * when no methods are
            // named or one NATIVEMETHOD per name. Last comes a FILTER that refers by name to the
            // formula FormulasBlock defines. Methods must not be null.
            writer.WriteStartElement("COLLECTION");
            writer.WriteAttributeString("NAME", para.CollectionID);
            writer.WriteAttributeString("ISINITIALIZE", "Yes");
            WriteElement(writer, "TYPE", para.Type);

            if (!string.IsNullOrEmpty(para.ChildOf))
            {
                WriteElement(writer, "CHILDOF", para.ChildOf);
            }

            if (para.Methods.Count == 0)
            {
                WriteElement(writer, "FETCH", "*");
            }

            foreach (var prop in para.Methods)
            {
                WriteElement(writer, "NATIVEMETHOD", prop);
            }

            if (!string.IsNullOrEmpty(para.Filter))
            {
                // This name must stay identical to the NAME written in FormulasBlock, or the
                // filter refers to no formula.
                WriteElement(writer, "FILTER", "Remote Collection Filter");
            }

            writer.WriteEndElement();
        }

        private static void FormulasBlock(XmlWriter writer, string filterString)
        {
            // The filter expression is written as element text. The writer escapes characters such
            // as & and <, so the expression survives inside the XML.
            writer.WriteStartElement("SYSTEM");
            writer.WriteAttributeString("TYPE", "Formulae");
            writer.WriteAttributeString("NAME", "Remote Collection Filter");
            writer.WriteString(filterString);
            writer.WriteEndElement();
        }

        private static void XMLHeaderBlock(XmlWriter writer, string type, string id)
        {
            // TYPE is COLLECTION for collection requests and Data for the report request, and ID
            // is the matching collection name or report name.
            writer.WriteStartElement("HEADER");
            WriteElement(writer, "VERSION", "1");
            WriteElement(writer, "TALLYREQUEST", "Export");
            WriteElement(writer, "TYPE", type);
            WriteElement(writer, "ID", id);


            writer.WriteEndElement();
        }

        private static void AppendCurrentCompany(XmlWriter writer)
        {
            // The export format is written on every request. The company is named only when one is
            // selected; otherwise SVCURRENTCOMPANY is left out.
            WriteElement(writer, "SVEXPORTFORMAT", "$$SysName:XML");

            if (!string.IsNullOrEmpty(AppInfo.CurrentSelection.CompanyName))
            {
                WriteElement(writer, "SVCURRENTCOMPANY", AppInfo.CurrentSelection.CompanyName);
            }
        }

        private static void AppendDateRange(XmlWriter writer, DateTime fromDate, DateTime toDate)
        {
            WriteDateElement(writer, "SVFROMDATE", fromDate);
            WriteDateElement(writer, "SVTODATE", toDate);
        }

        private static void WriteDateElement(XmlWriter writer, string elementName, DateTime value)
        {
            writer.WriteStartElement(elementName);
            writer.WriteAttributeString("TYPE", "Date");
            // Year, month and day digits are run together with leading zeros on month and day. The
            // invariant culture keeps the output independent of the machine's calendar and culture
            // settings.
            writer.WriteString(value.ToString("yyyyMMdd", CultureInfo.InvariantCulture));
            writer.WriteEndElement();
        }

        private static void WriteElement(XmlWriter writer, string name, string value)
        {
            writer.WriteStartElement(name);
            // WriteString escapes markup characters in the value, so names containing & or < are
            // sent intact.
            writer.WriteString(value);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Remove invalid XML characters from string
        /// </summary>
        /// <param name="text">Raw text containing XML</param>
        /// <returns>Cleaned XML string without invalid characters</returns>
        public static string RemoveInvalidXmlChars(string text)
        {
            // Null or empty input is returned unchanged.
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            // Keeps tab, line feed, carriage return and the character ranges XML 1.0 allows in the
            // Basic Multilingual Plane, and removes everything else. Surrogate code units fall
            // outside the kept ranges, so a character written as a surrogate pair is removed as
            // well.
            return Regex.Replace(text, @"[^\u0009\u000A\u000D\u0020-\uD7FF\uE000-\uFFFD]", "");
        }
    }
}
