#!/usr/bin/env python3
"""Stand-in (substituto local) do serviço de clima chamado por HomeController.Index2.

Não é o serviço real: responde GET /data/2.5/weather?id=&lang=&appid=&units= com a leitura da
cidade guardada em leituras.json (temperaturas em Kelvin), convertida para as unidades pedidas
(standard: Kelvin, metric: Celsius, imperial: Fahrenheit), no formato JSON que WeatherInfo.root lê.

Uso: python3 stubs/weather/server.py [porta]   (padrão 5080, em 127.0.0.1)
"""
import json
import os
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlparse

LEITURAS = os.path.join(os.path.dirname(os.path.abspath(__file__)), "leituras.json")


def converter(kelvin, units):
    if units == "metric":
        return round(kelvin - 273.15, 2)
    if units == "imperial":
        return round((kelvin - 273.15) * 9 / 5 + 32, 2)
    return kelvin


class Handler(BaseHTTPRequestHandler):
    def responder(self, status, corpo):
        dados = json.dumps(corpo, ensure_ascii=False).encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", "application/json; charset=utf-8")
        self.send_header("Content-Length", str(len(dados)))
        self.end_headers()
        self.wfile.write(dados)

    def do_GET(self):
        url = urlparse(self.path)
        q = {k: v[0] for k, v in parse_qs(url.query).items()}
        if url.path != "/data/2.5/weather":
            return self.responder(404, {"cod": 404, "message": "not found"})
        if not q.get("appid"):
            return self.responder(401, {"cod": 401, "message": "Invalid API key"})
        with open(LEITURAS, encoding="utf-8") as f:
            leitura = json.load(f).get(q.get("id", ""))
        if leitura is None:
            return self.responder(404, {"cod": "404", "message": "city not found"})
        units = q.get("units", "standard")
        main = {k: converter(leitura[k], units) for k in ("temp", "temp_min", "temp_max")}
        self.responder(200, {"id": int(q["id"]), "name": leitura["name"], "weather": leitura["weather"], "main": main})

    def log_message(self, *args):
        pass


if __name__ == "__main__":
    porta = int(sys.argv[1]) if len(sys.argv) > 1 else 5080
    ThreadingHTTPServer(("127.0.0.1", porta), Handler).serve_forever()
