-- Uma clínica de exemplo para experimentar o programa:
--   mysql -u root zalvono < db/exemplo.sql
INSERT INTO Empresas (idEmpresa, nome, filial) VALUES (1, 'Clínica Exemplo', NULL);

INSERT INTO Trafegos (idEmpresa, nome) VALUES (1, 'Instagram'), (1, 'Indicação');

INSERT INTO Servicos (idEmpresa, descricao, tempo, preco) VALUES
    (1, 'Limpeza de pele', 60, 150.00),
    (1, 'Peeling químico', 45, 280.00);

INSERT INTO Profissionais (idEmpresa, nomeCompleto, crx) VALUES
    (1, 'Ana Souza', 'CRM 12345'),
    (1, 'Bruno Lima', 'CRO 67890');
