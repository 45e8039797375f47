using System;
using System.Collections.Generic;
using IXSAVIO.Model.ViewModel.Requests;

namespace IXSAVIO.Model.Model
{
    public class FileDto
    {
    }
}
