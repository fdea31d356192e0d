-- Banco de dados do zalvono (MariaDB). Carregar num banco vazio:
--   mysql -u root zalvono < db/schema.sql

-- ===================== Identity =====================
CREATE TABLE AspNetRoles (
    Id varchar(255) NOT NULL PRIMARY KEY,
    Name varchar(256) NULL,
    NormalizedName varchar(256) NULL,
    ConcurrencyStamp longtext NULL,
    UNIQUE KEY RoleNameIndex (NormalizedName)
);

CREATE TABLE AspNetUsers (
    Id varchar(255) NOT NULL PRIMARY KEY,
    EmpresaId int NOT NULL,
    FirstName longtext NULL,
    LastName longtext NULL,
    UserName varchar(256) NULL,
    NormalizedUserName varchar(256) NULL,
    Email varchar(256) NULL,
    NormalizedEmail varchar(256) NULL,
    EmailConfirmed tinyint(1) NOT NULL,
    PasswordHash longtext NULL,
    SecurityStamp longtext NULL,
    ConcurrencyStamp longtext NULL,
    PhoneNumber longtext NULL,
    PhoneNumberConfirmed tinyint(1) NOT NULL,
    TwoFactorEnabled tinyint(1) NOT NULL,
    LockoutEnd datetime(6) NULL,
    LockoutEnabled tinyint(1) NOT NULL,
    AccessFailedCount int NOT NULL,
    UNIQUE KEY UserNameIndex (NormalizedUserName),
    KEY EmailIndex (NormalizedEmail)
);

CREATE TABLE AspNetRoleClaims (
    Id int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    RoleId varchar(255) NOT NULL,
    ClaimType longtext NULL,
    ClaimValue longtext NULL,
    FOREIGN KEY (RoleId) REFERENCES AspNetRoles (Id) ON DELETE CASCADE
);

CREATE TABLE AspNetUserClaims (
    Id int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    UserId varchar(255) NOT NULL,
    ClaimType longtext NULL,
    ClaimValue longtext NULL,
    FOREIGN KEY (UserId) REFERENCES AspNetUsers (Id) ON DELETE CASCADE
);

CREATE TABLE AspNetUserLogins (
    LoginProvider varchar(128) NOT NULL,
    ProviderKey varchar(128) NOT NULL,
    ProviderDisplayName longtext NULL,
    UserId varchar(255) NOT NULL,
    PRIMARY KEY (LoginProvider, ProviderKey),
    FOREIGN KEY (UserId) REFERENCES AspNetUsers (Id) ON DELETE CASCADE
);

CREATE TABLE AspNetUserRoles (
    UserId varchar(255) NOT NULL,
    RoleId varchar(255) NOT NULL,
    PRIMARY KEY (UserId, RoleId),
    FOREIGN KEY (RoleId) REFERENCES AspNetRoles (Id) ON DELETE CASCADE,
    FOREIGN KEY (UserId) REFERENCES AspNetUsers (Id) ON DELETE CASCADE
);

CREATE TABLE AspNetUserTokens (
    UserId varchar(255) NOT NULL,
    LoginProvider varchar(128) NOT NULL,
    Name varchar(128) NOT NULL,
    Value longtext NULL,
    PRIMARY KEY (UserId, LoginProvider, Name),
    FOREIGN KEY (UserId) REFERENCES AspNetUsers (Id) ON DELETE CASCADE
);

INSERT INTO AspNetRoles (Id, Name, NormalizedName, ConcurrencyStamp) VALUES
    ('adm', 'Adm', 'ADM', 'adm'),
    ('system', 'System', 'SYSTEM', 'system'),
    ('adm_local', 'Adm_local', 'ADM_LOCAL', 'adm_local'),
    ('user', 'User', 'USER', 'user');

-- ===================== Tabelas =====================
CREATE TABLE Empresas (
    idEmpresa int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    nome varchar(255) NOT NULL,
    filial int NULL
);

CREATE TABLE Clientes (
    idCliente int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    idEmpresa int NOT NULL,
    nomeCompleto varchar(255) NOT NULL,
    email varchar(255) NULL,
    rg varchar(10) NULL,
    cpf varchar(11) NULL,
    dtNascimento date NULL
);

-- tipo: 1 MOVEL, 2 FIXO
CREATE TABLE Telefones (
    idTelefone int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    idCliente int NOT NULL,
    telefone varchar(20) NULL,
    tipo int NOT NULL
);

-- Origens de entrada dos clientes
CREATE TABLE Trafegos (
    id int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    idEmpresa int NOT NULL,
    nome varchar(100) NOT NULL
);

-- tempo em minutos
CREATE TABLE Servicos (
    idServico int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    idEmpresa int NOT NULL,
    descricao varchar(255) NOT NULL,
    tempo int NOT NULL,
    preco decimal(10,2) NOT NULL DEFAULT 0
);

CREATE TABLE Profissionais (
    idProfissional int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    idEmpresa int NULL,
    nomeCompleto varchar(255) NOT NULL,
    crx varchar(50) NULL
);

-- agendamento: 0 NÃO, 1 SIM
CREATE TABLE Oportunidades (
    idOpt int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    idEmpresa int NOT NULL,
    idCliente int NOT NULL,
    idServico int NULL,
    idTrafego int NOT NULL,
    dataContato datetime NULL,
    agendamento int NOT NULL DEFAULT 0,
    followUP int NULL,
    datafollowUP datetime NULL,
    obs varchar(1000) NULL
);

-- conf_presenca e presenca: 0 NÃO, 1 SIM
CREATE TABLE Agendamentos (
    idagendamento int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    idEmpresa int NOT NULL,
    dataInicio datetime NOT NULL,
    dataFim datetime NOT NULL,
    conf_presenca int NULL,
    presenca int NULL,
    idcliente int NULL,
    idProfissional int NULL,
    idServico int NULL
);

CREATE TABLE Tipo_cancelamento (
    id int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    tipo varchar(100) NOT NULL
);

INSERT INTO Tipo_cancelamento (id, tipo) VALUES (1, 'Cancelamento'), (2, 'Remarcação');

CREATE TABLE MotivosCancelamentoAgenda (
    id int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    descricao varchar(255) NOT NULL,
    idTipo int NOT NULL
);

CREATE TABLE Agendamentos_alterados (
    id int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    idTipo int NOT NULL,
    idMotivo int NOT NULL,
    idCliente int NOT NULL,
    idProfissional int NOT NULL,
    idServico int NOT NULL,
    idEmpresa int NOT NULL,
    dataCancelada datetime NOT NULL,
    observacao varchar(1000) NULL
);

CREATE TABLE Vendas (
    idVenda int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    idEmpresa int NOT NULL,
    idProduto int NOT NULL,
    idServico int NOT NULL,
    qndtPro int NOT NULL,
    qndtSer int NOT NULL,
    valorFInal float NOT NULL
);

-- Anamnese: um registro por cliente; perguntas sim/não: 1 Sim, 0 Não
CREATE TABLE tb_historicoclinico (
    id int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    idCliente int NOT NULL,
    tratamentoMedico int NULL,
    tratamentoMedicoQuais varchar(255) NULL,
    usaMedicamento int NULL,
    usaMedicamentoQuais varchar(255) NULL,
    possuiAlergia int NULL,
    possuiAlergiaQual varchar(255) NULL,
    possuiDoenca int NULL,
    possuiDoencaQual varchar(255) NULL,
    possuiDiabetes int NULL,
    possuiDiabetesTipo varchar(255) NULL,
    possuiEpilepsia int NULL,
    possuiDisturbioGastro int NULL,
    possuiDisturbioRenal int NULL,
    possuiDisturbioHormonal int NULL,
    possuiDisturbioCirculatorio int NULL,
    possuiEstresse int NULL,
    alteracoesPsicologicas int NULL,
    alteracoesPsicologicasQual varchar(255) NULL,
    antecedentesOncologicos int NULL,
    antecedentesOncologicosQual varchar(255) NULL,
    problemaCardiaco int NULL,
    marcapasso int NULL,
    hipertensao int NULL,
    hipotensao int NULL
);

CREATE TABLE tb_tratamentoesteticocirurgico (
    id int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    idCliente int NOT NULL,
    cirurgiaEstetica int NULL,
    cirurgiaEsteticaQuais varchar(255) NULL,
    cirurgiaEsteticaTempo varchar(100) NULL,
    cirurgiaReparadora int NULL,
    cirurgiaReparadoraQuais varchar(255) NULL,
    cirurgiaReparadoraTempo varchar(100) NULL,
    tratamentoDermatologico int NULL,
    tratamentoDermatologicoQuais varchar(255) NULL,
    tratamentoDermatologicoTempo varchar(100) NULL,
    usoAcido int NULL,
    usoAcidoQuais varchar(255) NULL,
    implanteDentario int NULL,
    implanteDentarioQual varchar(255) NULL
);

-- alimentacao e qualidadeSono: 0 Boa, 1 Regular, 2 Péssima;
-- funcionamentoIntestinal: 0 Boa, 1 Regular, 2 Constipação Intestinal
CREATE TABLE tb_habitos (
    id int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    idCliente int NOT NULL,
    tratamentoEstetico int NULL,
    tratamentoEsteticoQual varchar(255) NULL,
    ingestaoBebAlcool int NULL,
    ingestaoBebAlcoolFrequencia varchar(255) NULL,
    tabagismo int NULL,
    tabagismoTempo varchar(100) NULL,
    qtdCigarrosDia int NULL,
    ingestaoAguaCoposDia int NULL,
    alimentacao int NULL,
    atividadeFisica int NULL,
    atividadeFisicaQual varchar(255) NULL,
    atividadeFisicaFrequencia varchar(255) NULL,
    usaLentesContato int NULL,
    exposicaoSol int NULL,
    filtroSolar int NULL,
    filtroSolarMarca varchar(100) NULL,
    filtroSolarFPS varchar(20) NULL,
    utilizacaoCosmeticos int NULL,
    utilizacaoCosmeticosQUal varchar(255) NULL,
    qualidadeSono int NULL,
    qualidadeSonoHorasNoite int NULL,
    funcionamentoIntestinal int NULL,
    usaAnticoncepcional int NULL,
    usaAnticoncepcionalQual varchar(255) NULL,
    gestante int NULL,
    usaDIU int NULL,
    amamentando int NULL,
    temFilhos int NULL,
    temFilhosQuantos int NULL,
    temFilhosIdade varchar(100) NULL
);

-- ===================== Views =====================
CREATE VIEW vw_clientes AS
SELECT c.idCliente, c.idEmpresa, t.idTelefone, e.nome AS nomeEmpresa, c.nomeCompleto, t.telefone,
       t.tipo AS idTipo, CASE t.tipo WHEN 1 THEN 'MOVEL' WHEN 2 THEN 'FIXO' END AS tipo,
       c.email, c.rg, c.cpf, c.dtNascimento
FROM Clientes c
JOIN Telefones t ON t.idTelefone = (SELECT MIN(t2.idTelefone) FROM Telefones t2 WHERE t2.idCliente = c.idCliente)
JOIN Empresas e ON e.idEmpresa = c.idEmpresa;

CREATE VIEW vw_oportunidades AS
SELECT o.idOpt, e.nome AS empresa, o.idEmpresa, o.dataContato, tr.nome AS trafego, o.idTrafego,
       c.nomeCompleto, o.idCliente,
       (SELECT t.telefone FROM Telefones t WHERE t.idCliente = o.idCliente ORDER BY t.idTelefone LIMIT 1) AS telefone,
       s.descricao AS servico, o.idServico, o.followUP AS followUp, o.datafollowUP,
       CASE o.agendamento WHEN 1 THEN 'SIM' ELSE 'NÃO' END AS agendamento,
       o.obs AS observacao, c.email
FROM Oportunidades o
JOIN Clientes c ON c.idCliente = o.idCliente
LEFT JOIN Empresas e ON e.idEmpresa = o.idEmpresa
LEFT JOIN Trafegos tr ON tr.id = o.idTrafego
LEFT JOIN Servicos s ON s.idServico = o.idServico;

-- Follow-ups: oportunidades ainda não agendadas
CREATE VIEW vw_followUp AS
SELECT o.idOpt, o.idEmpresa, o.idCliente, c.nomeCompleto,
       (SELECT t.telefone FROM Telefones t WHERE t.idCliente = o.idCliente ORDER BY t.idTelefone LIMIT 1) AS telefone,
       o.agendamento, o.idServico, o.idTrafego, s.descricao, o.followUP AS followUp,
       o.datafollowUP AS dataFollowUp, o.dataContato, o.obs AS observacao
FROM Oportunidades o
JOIN Clientes c ON c.idCliente = o.idCliente
LEFT JOIN Servicos s ON s.idServico = o.idServico
WHERE o.agendamento = 0 AND o.dataContato IS NOT NULL;

CREATE VIEW vw_followup_volume AS
SELECT o.idEmpresa, COUNT(*) AS qtd
FROM Oportunidades o
WHERE o.agendamento = 0
GROUP BY o.idEmpresa;

CREATE VIEW vw_agendamento AS
SELECT a.idagendamento, a.idEmpresa, e.nome, a.idProfissional, p.nomeCompleto AS NomeProfissional,
       a.dataInicio AS dataHora, a.conf_presenca AS confirmacao,
       CASE a.conf_presenca WHEN 1 THEN 'SIM' ELSE 'NÃO' END AS S_confirmacao,
       a.presenca, CASE a.presenca WHEN 1 THEN 'SIM' ELSE 'NÃO' END AS S_Presenca,
       a.idcliente, c.nomeCompleto AS NomeCliente, a.idServico, s.descricao, s.tempo,
       t.telefone AS Telefone, CASE t.tipo WHEN 1 THEN 'MOVEL' WHEN 2 THEN 'FIXO' END AS tipo,
       NULL AS motivo
FROM Agendamentos a
LEFT JOIN Empresas e ON e.idEmpresa = a.idEmpresa
LEFT JOIN Profissionais p ON p.idProfissional = a.idProfissional
LEFT JOIN Clientes c ON c.idCliente = a.idcliente
LEFT JOIN Servicos s ON s.idServico = a.idServico
LEFT JOIN Telefones t ON t.idTelefone = (SELECT MIN(t2.idTelefone) FROM Telefones t2 WHERE t2.idCliente = a.idcliente);

-- Eventos do calendário
CREATE VIEW vw_agenda AS
SELECT a.idagendamento AS Id, a.dataInicio AS Start, a.dataFim AS End,
       CONCAT(COALESCE(c.nomeCompleto, ''), ' - ', COALESCE(s.descricao, '')) AS Text,
       a.idServico AS procedimento, a.idcliente AS paciente,
       COALESCE(a.idProfissional, 0) AS ResourceId, a.idEmpresa
FROM Agendamentos a
LEFT JOIN Clientes c ON c.idCliente = a.idcliente
LEFT JOIN Servicos s ON s.idServico = a.idServico;

CREATE VIEW vw_historico AS
SELECT a.idagendamento, a.idcliente AS idCliente, a.dataInicio AS dataHora,
       p.nomeCompleto AS NomeProfissional, s.descricao,
       CASE a.presenca WHEN 1 THEN 'SIM' ELSE 'NÃO' END AS S_Presenca
FROM Agendamentos a
LEFT JOIN Profissionais p ON p.idProfissional = a.idProfissional
LEFT JOIN Servicos s ON s.idServico = a.idServico
WHERE a.idcliente IS NOT NULL;

-- Agendamentos passados sem comparecimento
CREATE VIEW vw_faltas AS
SELECT a.idagendamento, a.idEmpresa, e.nome AS Empresa, a.dataInicio AS dataHora,
       c.nomeCompleto AS NomeCliente,
       (SELECT t.telefone FROM Telefones t WHERE t.idCliente = a.idcliente ORDER BY t.idTelefone LIMIT 1) AS Telefone,
       s.descricao
FROM Agendamentos a
LEFT JOIN Empresas e ON e.idEmpresa = a.idEmpresa
LEFT JOIN Clientes c ON c.idCliente = a.idcliente
LEFT JOIN Servicos s ON s.idServico = a.idServico
WHERE a.dataInicio < NOW() AND COALESCE(a.presenca, 0) = 0;

CREATE VIEW vw_comparecimento AS
SELECT a.idagendamento, a.idEmpresa, DATE(a.dataInicio) AS DATA
FROM Agendamentos a
WHERE a.presenca = 1;

CREATE VIEW vw_faturamento AS
SELECT a.idEmpresa, DATE(a.dataInicio) AS DATA, SUM(s.preco) AS preco
FROM Agendamentos a
JOIN Servicos s ON s.idServico = a.idServico
WHERE a.presenca = 1
GROUP BY a.idEmpresa, DATE(a.dataInicio);

CREATE VIEW vw_agendamentos_volume AS
SELECT a.idagendamento AS idAgendamento, a.idEmpresa, DATE(a.dataInicio) AS DATA,
       c.nomeCompleto AS nome, COALESCE(a.presenca, 0) AS presenca, s.descricao,
       COALESCE(a.idcliente, 0) AS idcliente
FROM Agendamentos a
LEFT JOIN Clientes c ON c.idCliente = a.idcliente
LEFT JOIN Servicos s ON s.idServico = a.idServico;

CREATE VIEW vw_agendamentos_grafico AS
SELECT MIN(a.idagendamento) AS idAgendamento, a.idEmpresa, DATE(a.dataInicio) AS DATA, COUNT(*) AS volume
FROM Agendamentos a
GROUP BY a.idEmpresa, DATE(a.dataInicio);

CREATE VIEW vw_motivoscancelamentos AS
SELECT m.id, m.descricao, t.tipo
FROM MotivosCancelamentoAgenda m
LEFT JOIN Tipo_cancelamento t ON t.id = m.idTipo;

CREATE VIEW vw_rel_agendasAlteradas AS
SELECT aa.id, aa.idEmpresa, e.nome AS Empresa, t.tipo, m.descricao AS motivo, aa.dataCancelada,
       c.nomeCompleto AS Cliente, p.nomeCompleto AS Profissional, s.descricao AS Servico
FROM Agendamentos_alterados aa
LEFT JOIN Empresas e ON e.idEmpresa = aa.idEmpresa
LEFT JOIN Tipo_cancelamento t ON t.id = aa.idTipo
LEFT JOIN MotivosCancelamentoAgenda m ON m.id = aa.idMotivo
LEFT JOIN Clientes c ON c.idCliente = aa.idCliente
LEFT JOIN Profissionais p ON p.idProfissional = aa.idProfissional
LEFT JOIN Servicos s ON s.idServico = aa.idServico;
