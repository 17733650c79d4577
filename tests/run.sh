#!/usr/bin/env bash
# Runs the built QRCode.exe under mono as a user does, in a UTF-8 terminal; ends with "N passed, N failed".
export LC_ALL=C.UTF-8
exe=$(cd "$(dirname "$0")/.." && pwd)/src/bin/Release/net48/QRCode.exe
work=$(mktemp -d)
trap 'rm -rf "$work"' EXIT
cd "$work" && mkdir out "con espacio" || exit 1
passed=0 failed=0

check() { # a name, then a command that must succeed
    local name=$1; shift
    if "$@"; then passed=$((passed + 1)); else failed=$((failed + 1)); echo "FAIL: $name"; fi
}

run() { mono "$exe" "$@" 2>&1; }

# The job: prints nothing, and the folder given gets a 180 x 180 image of that format that reads back as the text.
job() { # folder, ext, what `file` names, text
    local printed; printed=$(run -qr "$1" qr "$2" "$4")
    [ -z "$printed" ] && file "$1/qr.$2" | grep -Eq "$3.*180 ?x ?180" && [ "$(zbarimg --raw -q "$1/qr.$2" 2>/dev/null)" = "$4" ]
}
check "png, relative folder" job out png "PNG image" "HOLA MUNDO"
check "jpg, absolute folder with a space" job "$work/con espacio" jpg "JPEG image" "hola mundo 123"
check "bmp" job out bmp "PC bitmap" "ABC-42"
check "no file with a backslash in its name" [ -z "$(find . -name '*\\*')" ]
too_long() { local printed; printed=$(run -qr out largo png "$(printf 'A%.0s' {1..200})") && [ -n "$printed" ] && [ ! -e out/largo.png ]; }
check "text too long for version 7: the error is printed, no crash, no file" too_long

# Wrong input: a wrong argument count, a wrong action or empty text add the usage lines; folder and format errors don't.
usage='Favor de ingresar los parametros correctos.
Uso: QRCode.exe -qr ruta nombreArchivo extensión(jpg|bmp|png)'
check "no arguments" [ "$(run)" = "$usage" ]
check "wrong action" [ "$(run -x out a png TEXTO)" = "$usage" ]
check "missing folder" [ "$(run -qr no-existe a png TEXTO)" = "La ruta especificada no existe, favor de verificar." ]
check "wrong format" [ "$(run -qr out a gif TEXTO)" = "El formato de imagen es incorrecto, verificar que se sea cualquiera de estos (jpg|bmp|png)." ]
check "empty text" [ "$(run -qr out a png '')" = "Favor de incluir texto para convertir en código QR.
$usage" ]
spaces_only() { [ -z "$(run -qr out blanco png '   ')" ] && [ ! -e out/blanco.png ]; }
check "text of spaces only" spaces_only

echo "$passed passed, $failed failed"
[ "$failed" -eq 0 ]
