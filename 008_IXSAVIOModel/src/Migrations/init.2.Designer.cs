using IXSAVIO.Model.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#nullable disable

namespace IXSAVIO.Model.Migrations
{
    [DbContext(typeof(MELMEBEXContext))]
    [Migration("20230307081903_init")]
    public partial class init : Migration
    {
    }
}
