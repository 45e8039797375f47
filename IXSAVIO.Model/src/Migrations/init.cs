using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace IXSAVIO.Model.Migrations
{
    /// <inheritdoc />
    public partial class init : Migration
    {
        /// <summary>
        /// Empty: the tables are created from the model by EnsureCreated, not by this migration.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }
    }
}
