#!/usr/bin/env bash
# Sets up the stand-in for the default printer: CUPS with the cups-pdf printer "PDF", made the
# default destination. Each print job becomes a PDF file in the printing user's ~/PDF (/root/PDF
# for root), as /etc/cups/cups-pdf.conf says (Out ${HOME}/PDF). cupsd serves only its local socket,
# no TCP port. Run as root (Debian); running it again is harmless.
set -eu
if ! command -v cupsd >/dev/null || [ ! -e /usr/lib/cups/backend/cups-pdf ]; then
  export DEBIAN_FRONTEND=noninteractive
  apt-get update -qq
  apt-get install -y -qq --no-install-recommends cups printer-driver-cups-pdf
fi
sed -i -e 's/^Listen localhost:631/#&/' -e 's/^Port 631/#&/' -e 's/^Browsing Yes/Browsing No/' /etc/cups/cupsd.conf
if ! lpstat -r 2>/dev/null | grep -q 'is running'; then
  cupsd
  for i in $(seq 50); do lpstat -r 2>/dev/null | grep -q 'is running' && break; sleep 0.2; done
fi
lpstat -p PDF >/dev/null 2>&1 || lpadmin -p PDF -E -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd 2>/dev/null
lpadmin -d PDF
lpstat -d
