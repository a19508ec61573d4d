-- 打印模版: one row for each print template of a module; its file lies under PrintSchema/ReportSchema.
CREATE TABLE IF NOT EXISTS PrintTemplate (
    ID uuid PRIMARY KEY,
    ModuleID text NOT NULL,
    TemplateName text NOT NULL,
    FileName text NOT NULL,
    OrderIndex int NOT NULL,
    IsDefault int NOT NULL DEFAULT 0
);
