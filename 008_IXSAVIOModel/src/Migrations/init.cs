using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace IXSAVIO.Model.Migrations
{
    /// <inheritdoc />
    public partial class init : Migration
    {
    }
}
