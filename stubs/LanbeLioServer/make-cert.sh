#!/bin/sh
# Stand-in for the LanbeLio server, for this project's runs and tests:
# makes its self-signed certificate for localhost (cert.pem, key.pem) in the folder given
# (default: cert/ beside this script) and hands it to Mono's trust store of the current user.
# Each certificate has a subject of its own, so that one made earlier in another checkout never stands in its way.
set -e
dir="${1:-$(dirname "$0")/cert}"
mkdir -p "$dir"
if [ ! -s "$dir/cert.pem" ] || [ ! -s "$dir/key.pem" ]; then
    openssl req -x509 -newkey rsa:2048 -sha256 -days 825 -nodes \
        -keyout "$dir/key.pem" -out "$dir/cert.pem" \
        -subj "/CN=localhost/O=LanbeLio server stand-in $(date +%s%N)" \
        -addext "subjectAltName=DNS:localhost,IP:127.0.0.1,IP:::1" \
        -addext "basicConstraints=critical,CA:TRUE" \
        -addext "keyUsage=critical,digitalSignature,keyEncipherment,keyCertSign" \
        -addext "extendedKeyUsage=serverAuth" 2>/dev/null
fi
cert-sync --user "$dir/cert.pem" >/dev/null
echo "$dir/cert.pem"
