#!/usr/bin/env bash
# Starts the program on this machine: the database (scripts/db.sh: PostgreSQL on 127.0.0.1 with
# db/schema/*.sql), the build, the web root laid out in a temporary folder (web/'s markup and
# Web.config with the connection setting, bin/ with the program's assemblies and stand-ins), and
# Mono's FastCGI server behind nginx on 127.0.0.1. Prints the address and serves until stopped
# (Ctrl-C, or kill of the printed pid).
# Settings (environment): HR_HTTP_PORT (default 8080), HR_FCGI_PORT (default 9001), and those of
# scripts/db.sh.
set -euo pipefail
cd "$(dirname "$0")/.."
HTTP_PORT="${HR_HTTP_PORT:-8080}"
FCGI_PORT="${HR_FCGI_PORT:-9001}"

RUN=""
FCGI_PID=""
stop() {
  if [ -n "$RUN" ]; then nginx -c "$RUN/nginx/nginx.conf" -s stop 2>/dev/null || true; fi
  if [ -n "$FCGI_PID" ]; then kill "$FCGI_PID" 2>/dev/null || true; fi
  bash scripts/db.sh stop
}
trap stop EXIT INT TERM

bash scripts/install.sh
eval "$(bash scripts/db.sh start)"
dotnet build HR.slnx -c Release -nologo -v q

RUN="$(mktemp -d /tmp/hr-web.XXXXXX)"
WEBROOT="$RUN/webroot"
mkdir -p "$WEBROOT/bin" "$RUN/nginx"
# Markup, settings, scripts, F7 descriptors (XMLF7) and images from web/; the code-behinds are compiled into bin/.
(cd web && find . \( -name '*.aspx' -o -name '*.ascx' -o -name '*.asmx' -o -name 'Global.asax' -o -name 'Web.config' -o -name '*.svg' \
  -o -name '*.js' -o -name '*.xml' -o -name '*.gif' -o -name '*.jpg' \) \
  -not -path './bin/*' -not -path './obj/*' -exec cp --parents {} "$WEBROOT/" \;)
# The stand-in for the maker's IE behaviours (BehaviorLibrary/*.htc), at the address the code loads them from.
cp -r stubs/BehaviorLibrary "$WEBROOT/BehaviorLibrary"
# The group's control-centre site that CCSetting's address names, a stand-in (stubs/ControlCenterService) on this machine.
cp -r stubs/ControlCenterService "$WEBROOT/WebServices"
# A few given links name a page in another case than its file (written for a case-insensitive host, e.g. MyTrainMain's
# ../trmanage/booklist.aspx): each folder and page also answers at its lower-case name.
(cd "$WEBROOT" && find . -depth -mindepth 1 \( -type d -o -name '*.as[pcm]x' \) | while read -r p; do
  l="$(dirname "$p")/$(basename "$p" | tr 'A-Z' 'a-z')"; [ -e "$l" ] || ln -s "$(basename "$p")" "$l"; done)
sed -i "s|<add key=\"ConnectionString\" value=\"\" />|<add key=\"ConnectionString\" value=\"$HR_DB_CONNECTION\" />|" "$WEBROOT/Web.config"
# The log settings that the program hands to LogApp at start (Global.asax), from part 011.
mkdir -p "$WEBROOT/Public" && cp Kingdee.ERP.HRMS.BusinessFacade/Public/LogSetting.xml "$WEBROOT/Public/"
# The assemblies of every project in the solution (tests aside), with what they reference.
for proj in $(dotnet sln HR.slnx list | grep '\.csproj$' | grep -v '^tests/'); do
  out="$(dirname "$proj")/bin/Release"
  if [ -d "$out" ]; then find "$out" -maxdepth 1 -name '*.dll' -exec cp -n {} "$WEBROOT/bin/" \; ; fi
done

cat > "$RUN/nginx/nginx.conf" <<CONF
worker_processes 1;
pid $RUN/nginx/nginx.pid;
error_log $RUN/nginx/error.log;
events { worker_connections 64; }
http {
  access_log $RUN/nginx/access.log;
  client_body_temp_path $RUN/nginx/body;
  # Request bodies (large view states, uploads) stay in memory: the workers cannot enter the run folder.
  client_body_buffer_size 16m;
  fastcgi_temp_path $RUN/nginx/fastcgi;
  proxy_temp_path $RUN/nginx/proxy;
  uwsgi_temp_path $RUN/nginx/uwsgi;
  scgi_temp_path $RUN/nginx/scgi;
  server {
    listen 127.0.0.1:$HTTP_PORT;
    root $WEBROOT;
    index Default.aspx;
    # The images that a control loads from its page's own folder (KDTabStripOld's images/, KDTreeView's Images/, the
    # workflow trees' ../../IMAGES/) are web/images/'s placeholders.
    rewrite "(?i)^(/.*)?/images/([^/]+\.gif)\$" /images/\$2 last;
    location / {
      fastcgi_pass 127.0.0.1:$FCGI_PORT;
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
    }
  }
}
CONF

fastcgi-mono-server4 /applications=/:"$WEBROOT"/ /socket=tcp:127.0.0.1:"$FCGI_PORT" >"$RUN/fastcgi.log" 2>&1 &
FCGI_PID=$!
nginx -c "$RUN/nginx/nginx.conf"

echo "HR web program: http://127.0.0.1:$HTTP_PORT/login.aspx (web root $WEBROOT, logs in $RUN, pid $$)"
wait "$FCGI_PID"
