namespace IXSAVIO.Business.Helper
{
    /// <summary>
    /// Opens a customer's file by its code, or gives the path the code stands for.
    /// </summary>
    public interface IOpenCustomerFile
    {
        string openFileByCode(string PatientCode);
        string GetFilePath(string fileName);
    }
}
