#!/usr/bin/env bash
# Installs what the program needs from Debian's packages: Mono (runs the net48 build and its
# tests), PostgreSQL (the database), nginx with Mono's FastCGI server (the web host), and Xvfb
# (a display for the desktop example's WinForms control).
set -euo pipefail
need=()
command -v mono >/dev/null || need+=(mono-complete)
command -v fastcgi-mono-server4 >/dev/null || need+=(mono-fastcgi-server4)
command -v nginx >/dev/null || need+=(nginx)
[ -x /usr/lib/postgresql/15/bin/initdb ] || need+=(postgresql)
command -v xvfb-run >/dev/null || need+=(xvfb)
if [ ${#need[@]} -gt 0 ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${need[@]}" >/dev/null
fi
# The control-centre pages compile their web service proxy against "System.XML.dll" (CCSetting.InvokeWebservice), a name
# that a case-insensitive file system finds: Mono's is System.Xml.dll.
[ -e /usr/lib/mono/4.5/System.XML.dll ] || ln -s System.Xml.dll /usr/lib/mono/4.5/System.XML.dll
