<?php
// Stand-in for taxonomie_to_csv.php, the outside script that turns taxonomie JSON (one
// {"cash_point_closing": {...}} per file, as Common_Journal writes it) into CSV tables; the original
// is not here. Taxonomie2CSVConverter runs it with its own folder as working directory (for
// Script/1.0 and Script/0.9_Insika alike: both versions use the same field names). It reads every
// json/*.json and writes one CSV per table into taxonomie/, each row keyed by register serial number,
// closing creation date and closing number.

function g($a, $path) {
    foreach (explode('.', $path) as $k) {
        if (!is_array($a) || !array_key_exists($k, $a)) return '';
        $a = $a[$k];
    }
    return is_bool($a) ? ($a ? 1 : 0) : (is_array($a) ? '' : $a);
}
function lst($a, $path) {
    foreach (explode('.', $path) as $k) {
        if (!is_array($a) || !isset($a[$k])) return array();
        $a = $a[$k];
    }
    return is_array($a) ? $a : array();
}
function vatRows($key, $amounts) {
    $rows = array();
    foreach ($amounts as $v) {
        $rows[] = array_merge($key, array(g($v, 'id'), g($v, 'incl_vat'), g($v, 'excl_vat'), g($v, 'vat')));
    }
    return $rows;
}

$keyCols = array('Z_KASSE_ID', 'Z_ERSTELLUNG', 'Z_NR');
$vatCols = array('VAT_ID', 'INCL_VAT', 'EXCL_VAT', 'VAT');
$tables = array(
    'cashpointclosing' => array('TAXONOMY_VERSION', 'START_SEQUENCE_NUMBER', 'END_SEQUENCE_NUMBER', 'COMPANY_NAME', 'TAX_NUMBER', 'VAT_ID_NUMBER', 'FULL_AMOUNT', 'CASH_AMOUNT'),
    'location' => array('LOC_NAME', 'STREET', 'POSTAL_CODE', 'CITY', 'COUNTRY_CODE', 'VAT_ID_NUMBER'),
    'cashregister' => array('ID', 'BRAND', 'MODEL', 'SERIAL_NUMBER', 'BASE_CURRENCY_CODE', 'SW_BRAND', 'SW_VERSION'),
    'vat' => array('ID', 'PERCENTAGE', 'DESCRIPTION'),
    'businesscases' => array_merge(array('TYPE', 'NAME', 'PURCHASER_AGENCY_ID'), $vatCols),
    'payment' => array('NAME', 'AMOUNT', 'FOREIGN_AMOUNT'),
    'transactions' => array('BON_NR', 'SEQUENCE_NUMBER', 'TYPE', 'STORNO', 'TRAINING', 'TIMESTAMP_START', 'TIMESTAMP_END', 'USER_ID', 'USER_NAME', 'BUYER_ID', 'BUYER_NAME', 'FULL_AMOUNT_INCL_VAT', 'NOTES'),
    'transactions_vat' => array_merge(array('BON_NR'), $vatCols),
    'datapayment' => array('BON_NR', 'NAME', 'AMOUNT', 'FOREIGN_AMOUNT'),
    'lines' => array('BON_NR', 'LINE_NUMBER', 'TEXT', 'BUSINESS_CASE_TYPE', 'STORNO', 'IN_HOUSE', 'ITEM_NUMBER', 'GTIN', 'QUANTITY', 'PRICE_PER_UNIT', 'GROUP_ID', 'GROUP_NAME'),
    'lines_vat' => array_merge(array('BON_NR', 'LINE_NUMBER'), $vatCols),
);
$rows = array();
foreach ($tables as $name => $cols) $rows[$name] = array();

$files = glob('json/*.json');
sort($files);
foreach ($files as $file) {
    $doc = json_decode(preg_replace('/^\xEF\xBB\xBF/', '', file_get_contents($file)), true);
    if (!is_array($doc) || !isset($doc['cash_point_closing'])) {
        fwrite(STDERR, "No cash_point_closing in $file\n");
        exit(1);
    }
    $c = $doc['cash_point_closing'];
    $reg = lst($c, 'head.company.location.cash_register');
    $key = array(g($reg, 'serial_number'), g($c, 'head.creation_date'), g($c, 'number'));
    $rows['cashpointclosing'][] = array_merge($key, array(g($c, 'taxonomy_version'), g($c, 'head.start_sequence_number'), g($c, 'head.end_sequence_number'),
        g($c, 'head.company.name'), g($c, 'head.company.tax_number'), g($c, 'head.company.vat_id_number'),
        g($c, 'cash_statement.payment.full_amount'), g($c, 'cash_statement.payment.cash_amount')));
    $loc = lst($c, 'head.company.location');
    $rows['location'][] = array_merge($key, array(g($loc, 'name'), g($loc, 'address.street'), g($loc, 'address.postal_code'),
        g($loc, 'address.city'), g($loc, 'address.country_code'), g($loc, 'vat_id_number')));
    $rows['cashregister'][] = array_merge($key, array(g($reg, 'id'), g($reg, 'brand'), g($reg, 'model'), g($reg, 'serial_number'),
        g($reg, 'base_currency_code'), g($reg, 'software.brand'), g($reg, 'software.version')));
    foreach (lst($reg, 'vat_definitions') as $v) {
        $rows['vat'][] = array_merge($key, array(g($v, 'id'), g($v, 'percentage'), g($v, 'description')));
    }
    foreach (lst($c, 'cash_statement.business_cases') as $bc) {
        foreach (vatRows(array_merge($key, array(g($bc, 'type'), g($bc, 'name'), g($bc, 'purchaser_agency_id'))), lst($bc, 'amounts_per_vat_id')) as $r) {
            $rows['businesscases'][] = $r;
        }
    }
    foreach (lst($c, 'cash_statement.payment.payment_types') as $p) {
        $rows['payment'][] = array_merge($key, array(g($p, 'name'), g($p, 'amount'), g($p, 'foreign_amount')));
    }
    foreach (lst($c, 'transactions') as $t) {
        $h = lst($t, 'head');
        $bon = array_merge($key, array(g($h, 'number')));
        $rows['transactions'][] = array_merge($bon, array(g($h, 'sequence_number'), g($h, 'type'), g($h, 'storno'), g($h, 'training'),
            g($h, 'timestamp_start'), g($h, 'timestamp_end'), g($h, 'user.id'), g($h, 'user.name'), g($h, 'buyer.id'),
            g($h, 'buyer.name'), g($t, 'data.full_amount_incl_vat'), g($t, 'data.notes')));
        $rows['transactions_vat'] = array_merge($rows['transactions_vat'], vatRows($bon, lst($t, 'data.amounts_per_vat_id')));
        foreach (lst($t, 'data.payment_types') as $p) {
            $rows['datapayment'][] = array_merge($bon, array(g($p, 'name'), g($p, 'amount'), g($p, 'foreign_amount')));
        }
        foreach (lst($t, 'data.lines') as $l) {
            $rows['lines'][] = array_merge($bon, array(g($l, 'line_number'), g($l, 'text'), g($l, 'business_case.type'), g($l, 'storno'),
                g($l, 'in_house'), g($l, 'item.number'), g($l, 'item.gtin'), g($l, 'item.quantity'), g($l, 'item.price_per_unit'),
                g($l, 'item.group_id'), g($l, 'item.group_name')));
            $amounts = lst($l, 'business_case.amounts_per_vat_id');
            $rows['lines_vat'] = array_merge($rows['lines_vat'], vatRows(array_merge($bon, array(g($l, 'line_number'))),
                $amounts ? $amounts : lst($l, 'item.base_amounts_per_vat_id')));
        }
    }
}

if (!is_dir('taxonomie')) mkdir('taxonomie');
foreach ($tables as $name => $cols) {
    $out = fopen('taxonomie/' . $name . '.csv', 'w');
    foreach (array_merge(array(array_merge($keyCols, $cols)), $rows[$name]) as $r) {
        $cells = array();
        foreach ($r as $v) $cells[] = '"' . str_replace('"', '""', (string)$v) . '"';
        fwrite($out, implode(';', $cells) . "\r\n");
    }
    fclose($out);
}
echo count($files) . " file(s) converted\n";
