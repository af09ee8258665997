#!/usr/bin/env python3
"""Writes the template workbooks that ExcelFileHelper.GetFileName names into this folder, each in
its plainest working form: the sheet GetReaderInfo names, the header row its range starts on with
the columns the converter reads, and, where the converter or ExtraTableProcessManager reads the
"model" band (ExtraHeaderRow, read as Tables[1]), its labels in row 1 and defaults in row 2.
Headers are written as a user types them: the reader turns "." into "#" ("VOUCHER NO." is read as
"VOUCHER NO#"). Needs only the Python standard library. Run: python3 make_templates.py"""
import os
import zipfile
from xml.sax.saxutils import escape

HERE = os.path.dirname(os.path.abspath(__file__))


def col(n):
    """Column letters of a 0-based index: 0 is A, 26 is AA."""
    s = ''
    n += 1
    while n:
        n, r = divmod(n - 1, 26)
        s = chr(65 + r) + s
    return s


def write_workbook(name, sheets):
    """sheets: [(sheet name, rows)], rows: {row number: {0-based column: text}}; text cells only."""
    strings, index = [], {}

    def sid(text):
        if text not in index:
            index[text] = len(strings)
            strings.append(text)
        return index[text]

    def worksheet(rows):
        body = []
        last = (0, 0)
        for r in sorted(rows):
            cells = ''.join('<c r="%s%d" t="s"><v>%d</v></c>' % (col(c), r, sid(v))
                            for c, v in sorted(rows[r].items()) if v != '')
            if cells:
                body.append('<row r="%d">%s</row>' % (r, cells))
                last = (r, max(last[1], max(c for c, v in rows[r].items() if v != '')))
        dim = 'A1:%s%d' % (col(last[1]), max(last[0], 1))
        return ('<?xml version="1.0" encoding="UTF-8" standalone="yes"?>'
                '<worksheet xmlns="http://schemas.openxmlformats.org/spreadsheetml/2006/main">'
                '<dimension ref="%s"/><sheetData>%s</sheetData></worksheet>' % (dim, ''.join(body)))

    sheet_parts = ['xl/worksheets/sheet%d.xml' % (i + 1) for i in range(len(sheets))]
    sheet_xml = [worksheet(rows) for sheet, rows in sheets]
    macro = name.endswith('.xlsm')
    main = 'application/vnd.ms-excel.sheet.macroEnabled.main+xml' if macro else \
        'application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml'
    parts = {
        '[Content_Types].xml':
            '<?xml version="1.0" encoding="UTF-8" standalone="yes"?>'
            '<Types xmlns="http://schemas.openxmlformats.org/package/2006/content-types">'
            '<Default Extension="rels" ContentType="application/vnd.openxmlformats-package.relationships+xml"/>'
            '<Default Extension="xml" ContentType="application/xml"/>'
            '<Override PartName="/xl/workbook.xml" ContentType="%s"/>'
            '%s'
            '<Override PartName="/xl/sharedStrings.xml" ContentType="application/vnd.openxmlformats-officedocument.spreadsheetml.sharedStrings+xml"/>'
            '<Override PartName="/xl/styles.xml" ContentType="application/vnd.openxmlformats-officedocument.spreadsheetml.styles+xml"/>'
            '</Types>' % (main, ''.join('<Override PartName="/%s" ContentType="application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml"/>' % p
                                        for p in sheet_parts)),
        '_rels/.rels':
            '<?xml version="1.0" encoding="UTF-8" standalone="yes"?>'
            '<Relationships xmlns="http://schemas.openxmlformats.org/package/2006/relationships">'
            '<Relationship Id="rId1" Type="http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument" Target="xl/workbook.xml"/>'
            '</Relationships>',
        'xl/workbook.xml':
            '<?xml version="1.0" encoding="UTF-8" standalone="yes"?>'
            '<workbook xmlns="http://schemas.openxmlformats.org/spreadsheetml/2006/main" '
            'xmlns:r="http://schemas.openxmlformats.org/officeDocument/2006/relationships">'
            '<sheets>%s</sheets></workbook>' % ''.join('<sheet name="%s" sheetId="%d" r:id="rId%d"/>'
                                                       % (escape(sheet, {'"': '&quot;'}), i + 1, i + 1 if i == 0 else i + 3)
                                                       for i, (sheet, _) in enumerate(sheets)),
        'xl/_rels/workbook.xml.rels':
            '<?xml version="1.0" encoding="UTF-8" standalone="yes"?>'
            '<Relationships xmlns="http://schemas.openxmlformats.org/package/2006/relationships">'
            '<Relationship Id="rId1" Type="http://schemas.openxmlformats.org/officeDocument/2006/relationships/worksheet" Target="worksheets/sheet1.xml"/>'
            '<Relationship Id="rId2" Type="http://schemas.openxmlformats.org/officeDocument/2006/relationships/sharedStrings" Target="sharedStrings.xml"/>'
            '<Relationship Id="rId3" Type="http://schemas.openxmlformats.org/officeDocument/2006/relationships/styles" Target="styles.xml"/>'
            '%s</Relationships>' % ''.join('<Relationship Id="rId%d" Type="http://schemas.openxmlformats.org/officeDocument/2006/relationships/worksheet" Target="worksheets/sheet%d.xml"/>'
                                           % (i + 3, i + 1) for i in range(1, len(sheets))),
        'xl/sharedStrings.xml':
            '<?xml version="1.0" encoding="UTF-8" standalone="yes"?>'
            '<sst xmlns="http://schemas.openxmlformats.org/spreadsheetml/2006/main" count="%d" uniqueCount="%d">%s</sst>'
            % (len(strings), len(strings), ''.join('<si><t xml:space="preserve">%s</t></si>' % escape(s) for s in strings)),
        'xl/styles.xml':
            '<?xml version="1.0" encoding="UTF-8" standalone="yes"?>'
            '<styleSheet xmlns="http://schemas.openxmlformats.org/spreadsheetml/2006/main">'
            '<fonts count="1"><font><sz val="11"/><name val="Calibri"/></font></fonts>'
            '<fills count="1"><fill><patternFill patternType="none"/></fill></fills>'
            '<borders count="1"><border/></borders>'
            '<cellStyleXfs count="1"><xf/></cellStyleXfs>'
            '<cellXfs count="1"><xf xfId="0"/></cellXfs>'
            '</styleSheet>',
    }
    parts.update(zip(sheet_parts, sheet_xml))
    with zipfile.ZipFile(os.path.join(HERE, name), 'w', zipfile.ZIP_DEFLATED) as z:
        for part in ['[Content_Types].xml', '_rels/.rels', 'xl/workbook.xml', 'xl/_rels/workbook.xml.rels'] + sheet_parts \
                + ['xl/sharedStrings.xml', 'xl/styles.xml']:
            info = zipfile.ZipInfo(part, (2024, 4, 1, 0, 0, 0))
            info.compress_type = zipfile.ZIP_DEFLATED
            z.writestr(info, parts[part])


TEMPLATES = []


def template(names, sheet, header_row, headers, labels=None, defaults=None, fill=0):
    """headers: the header row's cells from column A. labels/defaults: {column: text} for model rows
    1 and 2. fill: row-1 cells before this column left blank get "-", so the reader names none of
    them F<n> (ExtraTableProcessManager drops some F<n> columns of the model band)."""
    rows = {header_row: dict(enumerate(headers))}
    if labels or defaults or fill:
        first = dict(labels or {})
        for c in range(fill):
            first.setdefault(c, '-')
        rows[1] = first
        rows[2] = dict(defaults or {})
    for name in names if isinstance(names, list) else [names]:
        TEMPLATES.append((name, sheet, rows))


def slots(first, last, parts):
    """Numbered slot columns, e.g. slots(2, 20, ['Ledger', 'Amount'])."""
    return ['%s %d' % (p, i) for i in range(first, last + 1) for p in parts]


# Two-ledger vouchers: Payment_manager (payments, receipts) and Auto_manager (auto entries).
TWO_LEDGERS = ['SL NO', 'AUTO DATE', 'DATE', 'Voucher Select', 'VOUCHER NO.', 'REF NO',
               'Debit', 'Credit', 'Amount', 'Narration']
template(['Payments.xlsm', 'Receipts.xlsm'], 'MULTIPLE SIMPLE WORK', 3, TWO_LEDGERS)
template(['Auto.xlsm'] + ['Custom_%d.xlsm' % i for i in range(1, 11)], 'AUTO ENTRIES', 2, TWO_LEDGERS)

# Masters.
template('Ledger.xlsm', 'EXPORT LEDGER', 2, [
    'Ledger Name', 'Alias', 'Group', 'Is Inventory  Affected', 'Maintain Bill By Bill Balance', 'Cost centre',
    'Opening Balance ', '', 'Address1', 'Address2', 'Address3', 'State', 'PIN', 'COUNTRY', 'PAN', 'REG TYPE',
    'GSTIN NO', 'VAT NO', 'CONTACT PERSON', 'MOBILE', 'EMAIL', 'MAILING NAME', 'ECOMMERCE'])
template('Ledger_purchase_sales.xlsm', 'EXPORT LEDGER', 2, [
    'Ledger Name', 'Alias', 'Group', 'GST APPLICABLE', 'TYPE OF SUPPLY', 'APPLICABLE FROM', 'HSN/SAC',
    'DESCRIPTION', 'TAXABILITY', 'NATURE OF TRANSACTION', 'IS NON GST GOODS', 'CGST', 'SGST', 'IGST', 'CESS'])
template('Ledger_duties_taxes.xlsm', 'EXPORT LEDGER', 2, [
    'Ledger Name', 'Alias', 'Group', 'Type Of Duty', 'Tax Type', 'PERCENTAGE CALCULATION', 'ROUNDING METHOD',
    'ROUNDING LIMIT'])
template('Stock_group.xlsm', 'STOCK GROUP', 2, ['Group Name', 'Alias', 'Under Group', 'Quantities Added'])
template('Item_unit.xlsm', 'ITEM UNIT', 2, ['SYMBOL', 'FORMAL NAME', 'UNIQUE QUANTITY CODE(UQC)', 'DECIMAL PLACES', 'DATE'])
template('Cost_centre_master.xlsm', 'costcentresheet', 2, ['Name', 'Category'])
template('Cost_category.xlsm', 'costcentresheet', 2, ['Name', 'Allocate Revenue Items', 'Allocate Non Revenue Items'])
STOCK_ITEM = [
    'NAME', 'Alias', 'PART NO', 'Under', 'CATEGORY', 'UNITS', 'ALTERNATE UNITS', 'EQUAL TO', 'WHERE',
    'GST APPLICABLE', 'TYPE OF SUPPLY', 'CALCULATION TYPE', 'GST TAXABILITY', 'INTEGRATED TAX', 'CESS',
    'APPLICABLE FROM', 'HSN/SAC', 'HSNDESC', 'REPORTING UQC', 'GODOWN', 'QUANTITY', 'RATE', 'VALUE',
    'APPLICABLE FROM1', 'RATE1', 'APPLICABLE FROM2', 'RATE2', 'COSTING', 'MARKET VALUATION', 'MRP',
    'MAINTAIN BATCHES', 'TRACK MF DATE', 'EXPIRY DATES']
template('Stock_item.xlsm', 'STOCK ITEM', 3, STOCK_ITEM)
template('Alter_ledger_names.xlsm', 'COMBINE', 3, ['OLD LEDGER NAMES', 'NEW LEDGER NAMES', 'NEW MAILING NAMES'])
template('Alter_item_names.xlsm', 'COMBINE', 3, ['OLD ITEM NAMES', 'NEW ITEM NAMES'])
template('Matching_ledger_names.xlsm', 'COMBINE', 3, ['LEDGER NAMES'])
template('Matching_item_names.xlsm', 'COMBINE', 3, ['ITEM NAMES'])

# Workbooks of the Excel tools, which have no converter.
for name in ['Roundoff.xlsm', 'Combine.xlsm', 'Date_separator.xlsm', 'Space_remover.xlsm']:
    template(name, 'COMBINE', 3, ['DATA'])

# Bank statements.
BANK_DOUBLE = ['AUTO DATE', 'DATE', 'Voucher Select', 'Ledger 1', 'DR. CR. ', 'Amount 1',
               'Ledger 2', 'DR. CR. 1', 'Amount 2', 'Narration', 'REF NO']
template(['Bank_double_column.xlsm', 'Bank_EL_double_column.xlsm', 'Bank_EL_single_column.xlsm'], 'BANK', 3, BANK_DOUBLE)
template('Bank_single_column.xlsm', 'BANK', 3, ['AUTO DATE', 'DATE', 'Voucher Select', 'Ledger 1', 'DR. CR. ',
                                                 'Amount 1', 'Ledger 2', 'Narration', 'REF NO'])
template('Bank_allocation.xlsm', 'BANKADV', 3, [
    'AUTO DATE', 'Voucher Select', 'BANK NAME', 'DR. CR. ', 'AMOUNT', 'RECEIVED FROM']
    + ['%s%d' % (p, i) for i in range(1, 4) for p in ['Ledger ', 'Dr. Cr.', 'Amount ']]
    + ['TRANSACTION TYPE', 'INSTRUMENT NUMBER', 'INSTRUMENT DATE', 'BANK DATE', 'Narration', 'REF NO'])

# Sheets whose rows carry numbered ledger slots (Multiple_task_2_manager and its shells).
PARTY = ['GSTIN', 'GST REGN TYPE', 'STATE', 'COUNTRY', 'PLACE OF SUPPLY', 'ADDRESS 1', 'ADDRESS 2']
template('Multiple_task_2.xlsm', 'MULTIPLE VOUCHER ENTRY', 3,
         ['SL NO', 'AUTO DATE', 'DATE', 'Voucher Select', 'VOUCHER NO.', 'REF NO', 'Narration']
         + ['%s%d' % (p, i) for i in range(1, 21) for p in ['Ledger ', 'Dr. Cr.', 'Amount ']] + PARTY,
         labels={7: 'Similar Voucher No Single Entry'}, defaults={7: 'No'})
# Ledger 1 is the party; the names of ledgers 2 to 30 are typed in row 1 above their amounts, and
# every ledger's side in row 2 (ExtraTableProcessManager.ProcessLedgerPairs, model column 9 on).
for names, party_side, other_side in [(['Purchase_without_inventory.xlsm', 'Credit_note_without_inventory.xlsm'], 'Cr.', 'Dr.'),
                                      (['Sales_without_inventory.xlsm', 'Debit_note_without_inventory.xlsm'], 'Dr.', 'Cr.')]:
    template(names, 'MULTIPLE VOUCHER ENTRY', 3,
             ['SL NO', 'AUTO DATE', 'DATE', 'Voucher Select', 'VOUCHER NO.', 'REF NO', 'Narration', 'GSTIN',
              'Ledger 1', 'Amount 1'] + slots(2, 30, ['Amount']) + PARTY[1:],
             labels={9: 'Dr/Cr'}, defaults=dict([(9, party_side)] + [(c, other_side) for c in range(10, 39)]))
# Cost_centre_manager reads a second sheet of the ledger workbook, which GetFileName gives it. Ledger 1
# takes the total of ledgers 2 to 30, whose names are typed in row 1 above their amounts, and every
# ledger's side is in row 2 (ProcessLedgerPairs, model column 10 on); ledgers 2 to 16 may name a cost
# category and centre.
template('Ledger.xlsm', 'COSTCENTRE', 3,
         ['SL NO', 'AUTO DATE', 'DATE', 'Voucher Select', 'VOUCHER NO.', 'REF NO', 'Narration', 'GSTIN',
          'PLACE OF SUPPLY', 'Ledger 1', 'Amount 1'] + slots(2, 30, ['Amount'])
         + slots(2, 16, ['Cost Category', 'Cost Centre']),
         labels={10: 'Dr/Cr'}, defaults=dict([(10, 'Cr.')] + [(c, 'Dr.') for c in range(11, 40)]))
# The first ledger takes the total of the others (SkipLedgerAmount1Column); ledgers may name a cost
# category and centre. The voucher type (model A2) is put in "Voucher Select" where noted.
VOUCHER_TYPE = {0: 'Voucher Type'}
template('Multiple_simple.xlsm', 'Multiple Simple work', 3,
         ['SL NO', 'AUTO DATE', 'VOUCHER NO.', 'REF NO', 'Narration', 'DATE'] + slots(1, 20, ['Ledger', 'Amount']),
         labels=dict([(0, 'Voucher Type')] + [(7 + 2 * i, 'Dr/Cr %d' % (i + 1)) for i in range(20)]),
         defaults=dict([(0, 'Journal')] + [(7 + 2 * i, 'Dr.' if i else 'Cr.') for i in range(20)]), fill=46)
template('Cost_centre_multiple.xlsm', 'COSTCENTREWORK', 3,
         ['SL NO', 'AUTO DATE', 'DATE', 'VOUCHER NO.', 'REF NO', 'Narration', 'PLACE OF SUPPLY',
          'Ledger 1', 'Cost Category 1', 'Cost Centre 1', 'GSTIN']
         + slots(2, 20, ['Ledger', 'Amount', 'Cost Category', 'Cost Centre']),
         labels=dict([(0, 'Voucher Type'), (7, 'Dr/Cr 1')] + [(11 + 4 * i, 'Dr/Cr %d' % (i + 2)) for i in range(19)]),
         defaults=dict([(0, 'Journal'), (7, 'Cr.')] + [(11 + 4 * i, 'Dr.') for i in range(19)]))
template('Cost_centre_columnar.xlsm', 'COSTCENTREROW', 3,
         ['SL NO', 'AUTO DATE', 'DATE', 'VOUCHER NO.', 'REF NO', 'Narration', 'GSTIN',
          'Ledger 1', 'Cost Category 1', 'Cost Centre 1']
         + slots(2, 18, ['Amount', 'Cost Category', 'Cost Centre']) + ['Amount 19', 'Amount 20'],
         labels={0: 'Voucher Type', 7: 'Dr/Cr 1'},
         defaults=dict([(0, 'Journal'), (7, 'Cr.')] + [(10 + 3 * i, 'Dr.') for i in range(17)] + [(61, 'Dr.'), (62, 'Dr.')]))
template('Cost_centre_2.xlsm', 'COSTCENTREWORK', 3,
         ['SL NO', 'AUTO DATE', 'DATE', 'Voucher Select', 'VOUCHER NO.', 'REF NO', 'Narration', 'GSTIN',
          'Ledger 1', 'PLACE OF SUPPLY'] + slots(2, 20, ['Ledger', 'Amount'])
         + slots(1, 20, ['Cost Category', 'Cost Centre']),
         labels=dict([(8, 'Dr/Cr 1')] + [(10 + 2 * i, 'Dr/Cr %d' % (i + 2)) for i in range(19)]),
         defaults=dict([(8, 'Cr.')] + [(10 + 2 * i, 'Dr.') for i in range(19)]))
template('Cost_centre_4.xlsm', 'COSTCENTREWORK', 3,
         ['SL NO', 'AUTO DATE', 'DATE', 'Voucher Select', 'VOUCHER NO.', 'REF NO', 'Narration', 'GSTIN',
          'Ledger 1', 'Cost Category 1', 'Cost Centre 1', 'PLACE OF SUPPLY']
         + slots(2, 20, ['Ledger', 'Amount', 'Cost Category', 'Cost Centre']),
         labels=dict([(8, 'Dr/Cr 1')] + [(12 + 4 * i, 'Dr/Cr %d' % (i + 2)) for i in range(19)]),
         defaults=dict([(8, 'Cr.')] + [(12 + 4 * i, 'Dr.') for i in range(19)]))
# Cost_centre_1_manager: each slot's ledger, amount, bill and two cost allocations; sides in row 2
# from model column 8, every 8 columns (ExtraTableProcessManager.ProcessCostCentre1).
template('Cost_centre_1.xlsm', 'COSTCENTREWORK', 3,
         ['SL NO', 'AUTO DATE', 'Voucher Type', 'REF NO', 'Narration', 'SUPPLIER NAME', 'REGN TYPE', 'GSTIN',
          'Party Name', 'Total', 'REF NO 1', 'COST CATEGORY 1', 'COST CENTRE 1', 'COST CATEGORY 1A', 'COST CENTRE 1A']
         + ['%s %d%s' % (p, i, s) for i in range(2, 19) for p, s in [('Ledger', ''), ('Amount', ''), ('REF NO', ''),
            ('COST CATEGORY', ''), ('COST CENTRE', ''), ('COST CATEGORY', 'A'), ('COST CENTRE', 'A')]]
         + ['ADDRESS 1', 'ADDRESS 2', 'STATE', 'COUNTRY', 'PLACE OF SUPPLY'],
         labels=dict((8 + 8 * i, 'Dr/Cr %d' % (i + 1)) for i in range(18)),
         defaults=dict((8 + 8 * i, 'Dr.' if i else 'Cr.') for i in range(18)))
# Cost_centre_3_manager: party and 17 ledgers, each with a category and its centres (one a row).
template('Cost_centre_3.xlsm', 'COSTCENTREWORK', 3,
         ['SL NO', 'AUTO DATE', 'DATE', 'Voucher Select', 'VOUCHER NO.', 'REF NO', 'Narration', 'SUPPLIER DATE',
          'Party Name', 'Total', 'COST CATEGORY 1', 'Cost Centre 1', 'COST CENTRE AMOUNT 1']
         + slots(2, 18, ['Ledger', 'Amount', 'COST CATEGORY', 'Cost Centre', 'COST CENTRE AMOUNT'])
         + ['ADDRESS 1', 'ADDRESS 2', 'STATE', 'COUNTRY', 'GSTIN', 'PLACE OF SUPPLY'],
         labels=dict([(8, 'Dr/Cr 1')] + [(13 + 5 * i, 'Dr/Cr %d' % (i + 2)) for i in range(17)]),
         defaults=dict([(8, 'Cr.')] + [(13 + 5 * i, 'Dr.') for i in range(17)]))

# Vouchers grouped by SL No and party, with "Party Name"/"TOTAL" and "Ledger n"/"Amount n" columns;
# the sides come from row 2, model column 9 on, every other column
# (ExtraTableProcessManager.ProcessMultiple).
MULTIPLE = (['SL No', 'AUTO DATE', 'Date', 'Voucher Select', 'VOUCHER NO.', 'REF NO', 'Narration', 'GSTIN',
             'PARTY NAME', 'TOTAL'] + slots(2, 20, ['Ledger', 'Amount'])
            + ['SUPPLIER DATE', 'GST REGN TYPE', 'STATE', 'COUNTRY', 'PINCODE', 'PLACE OF SUPPLY',
               'ADDRESS 1', 'ADDRESS 2', 'ADDRESS 3', 'ADDRESS 4', 'COST CENTRE CLASS'])
SALES = ['BUYER NAME', 'SUPPLIERS DATE', 'DEBIT NOTE NO', 'REASON']
PURCHASE = ['SUPPLIER NAME', 'BUYERS DATE', 'CREDIT NOTE NO', 'REASON']
BANK = ['INSTRUMENT DATE', 'BANK PARTY NAME', 'PAYMENT FAVOURING', 'BANK NAME', 'BANK DATE', 'ACCOUNT NUMBER',
        'IFSC CODE', 'TRANSACTION TYPE', 'INSTRUMENT NUMBER']


def multiple(names, extra, party_side, other_side, sheet='MULTIPLE SIMPLE WORK', labels=None):
    band = dict((9 + 2 * i, 'Dr/Cr %d' % (i + 1)) for i in range(21))
    band.update(labels or {})
    template(names, sheet, 3, MULTIPLE + extra, labels=band,
             defaults=dict((9 + 2 * i, party_side if i == 0 else other_side) for i in range(21)), fill=50)


multiple(['Multiple_sales.xlsm', 'Multiple_sales_as_invoice.xlsm', 'Debit_note_multiple_as_invoice.xlsm'],
         SALES + BANK, 'Dr.', 'Cr.')
multiple(['Debit_note_multiple.xlsm'], SALES + BANK, 'Dr.', 'Cr.')
multiple(['Multiple_purchase.xlsm', 'Multiple_purchase_as_invoice.xlsm', 'Credit_note_multiple_as_invoice.xlsm',
          'Credit_note_multiple.xlsm'], PURCHASE + BANK, 'Cr.', 'Dr.')
multiple(['Journal.xlsm', 'Day_book.xlsm', 'Bank_instrument.xlsm'], PURCHASE + BANK, 'Cr.', 'Dr.')
multiple(['Multiple_task_1.xlsm'], PURCHASE, 'Cr.', 'Dr.')
multiple(['Journal_purchase_inventory.xlsm'], PURCHASE + ['ITEM NAME', 'QTY', 'RATE1'], 'Cr.', 'Dr.')
multiple(['Journal_sales_inventory.xlsm'], SALES + ['ITEM NAME', 'QTY', 'RATE1'], 'Dr.', 'Cr.')
# The cost category is the row-1 header of model column 8, the cost centre its row-2 value.
multiple(['Cost_centre_purchase.xlsm'], PURCHASE + BANK, 'Cr.', 'Dr.', labels={8: 'Primary Cost Category'})
multiple(['Cost_centre_sales.xlsm'], SALES + BANK, 'Dr.', 'Cr.', labels={8: 'Primary Cost Category'})

# Invoices whose ledgers 2 to 30 are named in row 1 above their amounts (columns K to AM, read by
# position after ExtraTableProcessManager.ProcessAsInvoice); the last pair names its ledger per row.
AS_INVOICE = (['SL NO', 'AUTO DATE', 'Voucher Select', 'VOUCHER NO.', 'REF NO', 'NARRATION', 'PARTY NAME',
               'TOTAL', 'SUPPLIER DATE', 'GSTIN'] + slots(2, 30, ['Amount']) + ['ROUND OFF LEDGER', 'ROUND OFF']
              + ['GST REGN TYPE', 'STATE', 'COUNTRY', 'PLACE OF SUPPLY', 'ADDRESS 1', 'ADDRESS 2', 'COST CENTRE CLASS'])
template(['Sales_as_invoice.xlsm', 'Debit_note_as_invoice.xlsm'], 'MULTIPLE VOUCHER ENTRY', 3,
         AS_INVOICE + ['BUYER NAME'], labels={0: 'Ledgers'})
template(['Purchase_as_invoice.xlsm', 'Credit_note_as_invoice.xlsm'], 'MULTIPLE VOUCHER ENTRY', 3,
         AS_INVOICE + ['SUPPLIER NAME'], labels={0: 'Ledgers'})

# Invoices with stock items: one item a row; twelve extra ledger/amount pairs from column U (index
# 20), read by position. Model B2 ("Voucher Select1") is left blank: "Purchase" or "CREDIT NOTE" there
# turns every side of these vouchers round.
WITH_INVENTORY = (['AUTO DATE', 'DATE', 'Voucher Select', 'VOUCHER NO.', 'REF NO', 'SL NO', 'NARRATION',
                   'PARTY NAME', 'TOTAL', 'LEDGER NAME', 'ITEM NAME', 'QTY', 'ITEM UNIT', 'RATE', 'DISC %', 'VALUE',
                   'GODOWN', 'BATCH LOT NO', 'COST CENTRE', 'COST CATEGORY'] + slots(1, 12, ['LEDGER', 'AMOUNT'])
                  + ['COST CENTRE CLASS', 'Supplier Date', 'ADDRESS 1', 'ADDRESS 2', 'COUNTRY', 'STATE', 'PLACE OF SUPPLY', 'GST REGN TYPE',
                     'GSTIN', 'PINCODE', 'CONSIGNEE', 'CADDRESS 1', 'CADDRESS 2', 'CSTATE', 'CGSTIN', 'CPINCODE',
                     'DESC 1', 'DESC 2', 'DESC 3', 'DESC 4', 'DESC 5', 'RECEIPT NO', 'RECEIPT DATE', 'DOCUMENT NO',
                     'DISPATCHED THROUGH', 'DESTINATION', 'CARRIER NAME', 'LR NO', 'LR DATE', 'MOTOR VEHICLE NO',
                     'ORDER NO', 'ORDER DATE', 'ORDER DUE DATE', 'MODE OF PAYMENT', 'OTHER REFERENCES',
                     'TERMS OF DELIVERY', 'REASON', 'BUYERS DATE', 'SHIPPING BILL NO', 'DATE1', 'PORT CODE',
                     'ACK NO', 'ACK DATE', 'IRN', 'BILL TO PLACE', 'SHIP TO PLACE'])
EWAY_BILL = ['EWAY BILL NO', 'EWAY DATE', 'DOCUMENT TYPE', 'SUB TYPE', 'CONSIGNOR ADDRESS 1', 'CONSIGNOR ADDRESS 2',
             'CONSIGNOR PLACE', 'CONSIGNOR PIN CODE', 'CONSIGNOR ACTUAL STATE', 'CONSIGNEE ADDRESS 1',
             'CONSIGNEE ADDRESS 2', 'CONSIGNEE PLACE', 'CONSIGNEE PIN CODE', 'CONSIGNEE ACTUAL STATE', 'MODE',
             'TRANSPORTER NAME', 'TRANSPORTER ID', 'TRANSPORTER DATE', 'DOC LADING RR AIRWAY NO', 'VEHICLE NUMBER',
             'VEHICLE TYPE', 'DISTANCE IN KM']
for names, party, extra in [(['Purchase_with_inventory.xlsm', 'Credit_note_with_inventory.xlsm'], 'SUPPLIER NAME', []),
                            (['Purchase_with_inventory_ex.xlsm'], 'SUPPLIER NAME', EWAY_BILL),
                            (['Sales_with_inventory.xlsm', 'Debit_note_with_inventory.xlsm'], 'BUYER NAME', []),
                            (['Sales_with_inventory_ex.xlsm'], 'BUYER NAME', EWAY_BILL)]:
    note = 'CREDIT NOTE NO' if party == 'SUPPLIER NAME' else 'DEBIT NOTE NO'
    template(names, 'HOME', 3, WITH_INVENTORY + [party, note] + extra)

# Orders: seven tax name/amount pairs from column R (index 17), read by position.
ORDER = (['SL NO', 'AUTO DATE', 'Voucher Select', 'VOUCHER NO.', 'REF NO', 'NARRATION', 'PARTY NAME', 'TOTAL',
          'PURCHASE SALE LEDGER', 'ITEM NAME', 'QTY', 'RATE', 'DISC %', 'VALUE', 'GODOWN', 'BATCH LOT NO', 'COST CENTRE']
         + slots(1, 7, ['TAX', 'TAX AMOUNT'])
         + ['COST CATEGORY', 'ORDER DUE DATE', 'BUYER', 'ADDRESS 1', 'ADDRESS 2', 'GSTIN', 'STATE', 'PLACE OF SUPPLY',
            'Supplier Date', 'BUYERS DATE', 'DEBIT NOTE NO', 'REASON', 'Voucher Select1'])
template('Sales_order.xlsm', 'SALESWIN', 3, ORDER)
template('Purchase_order.xlsm', 'PURCHASEWIN', 3, ORDER)

# Stock vouchers: mode (model B2: Sales, Purchase, ...) and view (model E2: As Invoice or not).
template('Stock.xlsm', 'STOCK', 3, ['SL No', 'Date', 'Voucher Select', 'VOUCHER NO.', 'REF NO', 'PARTY NAME', 'Name',
                                    'State', 'NARRATION', 'GROSS', 'LEDGER', 'VALUE', 'ITEM NAME', 'QTY', 'RATE'],
         labels={1: 'Mode', 4: 'View'}, defaults={1: 'Sales', 4: 'As Invoice'})
template('Stock_journal.xlsm', 'MULTIPLE VOUCHER ENTRY', 3, [
    'SL No', 'Date', 'VOUCHER NO.', 'REF NO', 'NARRATION', 'STOCK ITEM IN', 'QTY IN', 'RATE IN', 'AMOUNT IN',
    'GODOWN IN', 'BATCH NO IN', 'MFG DATE IN', 'EXPIRY DATE IN', 'STOCK ITEM OUT', 'QTY OUT', 'RATE OUT',
    'AMOUNT OUT', 'GODOWN OUT', 'BATCH NO OUT', 'MFG DATE OUT', 'EXPIRY DATE OUT'])

# Purchases and sales that bring their masters along (ExtraProcessPurchaseSalesInventory cuts out the
# ledgers, units, stock groups and items); the vouchers then go through Auto_manager.
INVENTORY_MASTERS = [
    'Party Name', 'Alias', 'Group', 'Is Inventory  Affected', 'Maintain Bill by Bill Balance', 'Cost Centre1',
    'Opening Balance ', 'Address1', 'Address2', 'Address3', 'State', 'PIN', 'Country', 'PAN', 'REG TYPE', 'GSTIN NO',
    'VAT NO', 'CONTACT PERSON', 'MOBILE', 'EMAIL', 'MAILING NAME', 'ECOMMERCE', 'SYMBOL', 'FORMAL NAME', 'UNIQUE QUANTITY CODE(UQC)',
    'DECIMAL PLACES', 'Group Name', 'Under Group', 'Quantities Added', 'Name', 'Under', 'CATEGORY', 'UNITS', 'GST Applicable',
    'Type of Supply', 'Calculation Type', 'GST Taxability', 'Integrated Tax', 'CESS', 'PART NO', 'ALTERNATE UNITS',
    'GODOWN', 'QUANTITY', 'VALUE', 'RATE', 'APPLICABLE FROM', 'HSN/SAC', 'HSNDESC', 'HSN TAXABILITY', 'DESCRIPTION',
    'EQUAL TO', 'WHERE', 'REPORTING UQC', 'APPLICABLE FROM1', 'APPLICABLE FROM2', 'RATE1', 'RATE2', 'COSTING',
    'MARKET VALUATION', 'MRP', 'MAINTAIN BATCHES', 'TRACK MF DATE', 'EXPIRY DATES']
template('Purchase_inventory.xlsm', 'PURCHASEWIN', 3, TWO_LEDGERS + INVENTORY_MASTERS,
         labels={1: 'Item Voucher Type'}, defaults={1: 'Purchase'})
template('Sales_inventory.xlsm', 'SALESWIN', 3, TWO_LEDGERS + INVENTORY_MASTERS,
         labels={1: 'Item Voucher Type'}, defaults={1: 'Sales'})

if __name__ == '__main__':
    # A name given more than once gets one sheet for each, in the order given.
    workbooks = {}
    for name, sheet, rows in TEMPLATES:
        workbooks.setdefault(name, []).append((sheet, rows))
    for name, sheets in workbooks.items():
        write_workbook(name, sheets)
    print('%d workbooks written' % len(workbooks))
