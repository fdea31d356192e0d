#!/usr/bin/env bash
# Inicia o MariaDB (se preciso, criando o banco zalvono com o exemplo), os substitutos locais
# (serviço de clima stubs/weather e servidor SMTP aiosmtpd com STARTTLS) e o programa em http://127.0.0.1:5000
set -euo pipefail
cd "$(dirname "$0")"

mysqladmin ping >/dev/null 2>&1 || service mariadb start
mysql -u root < db/usuario.sql
if ! mysql -u root -e "USE zalvono" 2>/dev/null; then
    mysql -u root -e "CREATE DATABASE zalvono"
    mysql -u root zalvono < db/schema.sql
    mysql -u root zalvono < db/exemplo.sql
fi

dados=/tmp/zalvono
mkdir -p $dados/mail/tmp $dados/mail/new $dados/mail/cur
[ -f $dados/cert.pem ] || openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj /CN=localhost \
    -addext subjectAltName=DNS:localhost -keyout $dados/key.pem -out $dados/cert.pem 2>/dev/null

trap 'kill $(jobs -p) 2>/dev/null' EXIT
python3 stubs/weather/server.py 5080 &
/usr/bin/python3 -m aiosmtpd -n -l localhost:2525 --tlscert $dados/cert.pem --tlskey $dados/key.pem \
    -c aiosmtpd.handlers.Mailbox $dados/mail &

SSL_CERT_FILE=$dados/cert.pem dotnet run --project src --urls http://127.0.0.1:5000
