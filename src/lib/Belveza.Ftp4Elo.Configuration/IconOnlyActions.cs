using System;

namespace Belveza.Ftp4Elo.Configuration
{
    // The actions that the program only names (ActionIconHelper gives each its icon); no editor
    // of this program binds a setting of theirs, so they carry none.
    [Serializable]
    public class CSV2XMLConvertAction : Action
    {
    }

    [Serializable]
    public class CSVImportAction : Action
    {
    }

    [Serializable]
    public class DXIIExportAction : Action
    {
    }

    [Serializable]
    public class DXIIImportAction : Action
    {
    }

    [Serializable]
    public class EMLInvoiceParseAction : Action
    {
    }

    [Serializable]
    public class ESWConvertAction : Action
    {
    }

    [Serializable]
    public class FileCleanupAction : Action
    {
    }

    [Serializable]
    public class INIConvertAction : Action
    {
    }

    [Serializable]
    public class MailDownloadAction : Action
    {
    }

    [Serializable]
    public class PDF2TIFAction : Action
    {
    }

    [Serializable]
    public class RunProgramAction : Action
    {
    }

    [Serializable]
    public class SWLImportAction : Action
    {
    }
}
