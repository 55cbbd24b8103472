#!/usr/bin/env bash
# Makes the SMTP stub's self-signed certificate for localhost (SAN DNS:localhost, IP:127.0.0.1)
# in folder $1 (cert.pem, key.pem) if missing, and trusts it system-wide; update-ca-certificates'
# hook from ca-certificates-mono syncs it into Mono's store. Idempotent and quiet.
# The site must name the host "localhost" (web.config <network host="localhost">): Mono 6.8 checks
# the name against the DNS SAN only, so "127.0.0.1" fails its certificate check.
set -euo pipefail
dir="${1:?usage: cert.sh OUTPUT_FOLDER}"
store=/usr/local/share/ca-certificates/smtp-stub-localhost.crt
mkdir -p "$dir"
if [ ! -s "$dir/cert.pem" ] || [ ! -s "$dir/key.pem" ]; then
  out=$(openssl req -x509 -newkey rsa:2048 -noenc -days 3650 -subj "/CN=localhost" \
    -addext "subjectAltName=DNS:localhost,IP:127.0.0.1" -addext "extendedKeyUsage=serverAuth" \
    -keyout "$dir/key.pem" -out "$dir/cert.pem" 2>&1) || { echo "$out" >&2; exit 1; }
fi
if ! cmp -s "$dir/cert.pem" "$store" || [ ! -e /etc/ssl/certs/smtp-stub-localhost.pem ]; then
  # An older stub cert goes out first: Mono's cert-sync would keep it beside the new one (same
  # subject), and Mono's check then fails.
  if [ -e "$store" ]; then
    rm -f "$store"
    out=$(update-ca-certificates 2>&1) || { echo "$out" >&2; exit 1; }
  fi
  cp "$dir/cert.pem" "$store"
  out=$(update-ca-certificates 2>&1) || { echo "$out" >&2; exit 1; }
fi
