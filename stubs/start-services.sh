#!/bin/bash
# Starts the stand-ins for the maker's servers that the tests and a run by hand need (run as root on Debian,
# with mariadb-server and python3-pyftpdlib installed); starting again leaves running ones as they are:
#   MariaDB holding vendor-db.sql (the maker's MySQL database, DBBILL in src/App.config),
#   vendor-api.py on 127.0.0.1:8765 (the maker's web API, ApiBaseAddress in src/App.config),
#   pyftpdlib on port 2100 for the FTP servers that clsEasyFax names, serving /tmp/selvalin-ftp (upload/ for
#   FTP_USER, fax/ for FAX_FTP_USER), with upload.example and fax.example mapped to 127.0.0.1 in /etc/hosts.
# Returns when each server answers. Logs: /tmp/selvalin-*.log. Python: Debian's /usr/bin/python3.
set -e
cd "$(dirname "$0")"
FTP_ROOT=/tmp/selvalin-ftp

wait_for() {  # NAME COMMAND...: waits up to 30 s for COMMAND to succeed
    local name=$1; shift
    for _ in $(seq 60); do "$@" >/dev/null 2>&1 && return 0; sleep 0.5; done
    echo "$name does not answer" >&2; return 1
}
api_up() { /usr/bin/python3 -c 'import urllib.request; urllib.request.urlopen("http://127.0.0.1:8765/email", timeout=2)' 2>/dev/null; }
ftp_up() { /usr/bin/python3 -c 'import ftplib; ftplib.FTP().connect("127.0.0.1", 2100, timeout=2)' 2>/dev/null; }

for host in upload.example fax.example; do
    grep -qwF "$host" /etc/hosts || echo "127.0.0.1 $host" >> /etc/hosts
done

if ! mysqladmin ping >/dev/null 2>&1; then
    service mariadb start >/tmp/selvalin-mariadb.log 2>&1 ||
        { install -d -o mysql -g mysql /run/mysqld; setsid mysqld_safe >>/tmp/selvalin-mariadb.log 2>&1 < /dev/null & }
fi
wait_for MariaDB mysqladmin ping
mysql < vendor-db.sql

if ! api_up; then
    setsid /usr/bin/python3 vendor-api.py 8765 >/tmp/selvalin-api.log 2>&1 < /dev/null &
fi
wait_for vendor-api.py api_up

mkdir -p "$FTP_ROOT/upload/mail_send/file/salary" "$FTP_ROOT/fax/j_uds_all-2.0.0.6/spool"
if ! ftp_up; then
    setsid /usr/bin/python3 -c '
import sys
from pyftpdlib.authorizers import DummyAuthorizer
from pyftpdlib.handlers import FTPHandler
from pyftpdlib.servers import FTPServer
users = DummyAuthorizer()
users.add_user("FTP_USER", "FTP_PASSWORD", sys.argv[1] + "/upload", perm="elradfmw")
users.add_user("FAX_FTP_USER", "FAX_FTP_PASSWORD", sys.argv[1] + "/fax", perm="elradfmw")
FTPHandler.authorizer = users
FTPServer(("127.0.0.1", 2100), FTPHandler).serve_forever()
' "$FTP_ROOT" >/tmp/selvalin-ftp.log 2>&1 < /dev/null &
fi
wait_for FTP ftp_up
