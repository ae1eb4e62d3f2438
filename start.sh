#!/bin/bash
cd "$(dirname "$0")"
dotnet build src || exit 1
fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:9081 &
trap "kill $!" EXIT
nginx -p "$PWD" -c nginx.conf -e stderr
