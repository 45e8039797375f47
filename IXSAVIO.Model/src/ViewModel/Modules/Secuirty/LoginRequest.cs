/*
 * Login credentials plus lab id, all required at construction. addons defaults to true unless the
 * client sends false.
 */
using System;

namespace IXSAVIO.Model.ViewModel.Modules.Secuirty;

public class LoginRequest
{
    public bool addons { get; set; } = true;
    public required string username { get; set; }
    public required string password { get; set; }
    public required string labid { get; set; }
    public string? lang {  get; set; }
    public bool IsDesktop {  get; set; }
    public DateTime ClientDateTime { get; set; }
}
