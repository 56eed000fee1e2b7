#!/bin/bash
# Builds the site, creates its database when missing, starts fastcgi-mono-server4 and nginx, and prints the URL.
set -e
cd "$(dirname "$0")"
dotnet build src/Ixlelin.UserPanel.csproj
site="$PWD/src/Website"
mkdir -p "$site/App_Data"
[ -f "$site/App_Data/UID02143A.db" ] || cat stubs/framework.sql src/UID02143A.sql | sqlite3 "$site/App_Data/UID02143A.db" > /dev/null
fastcgi-mono-server4 /applications=/:"$site" /socket=tcp:127.0.0.1:9000 &
nginx -c "$PWD/nginx.conf"
trap 'nginx -s stop -c "$PWD/nginx.conf"' EXIT
echo "Open http://127.0.0.1:8080/UID02143A.aspx?ZZLiveBlock=DEMO"
wait
