/*
 * Handles the signed-in user's profile: saving a base64 image under the web root, and reading or
 * updating app settings and recent operations through the profile business layer. The image flows
 * from UpdateProfileImage to UploadedImage. UploadedImage builds the target path and checks it
 * with IsInsideFolder before writing.
 */
using IXSAVIO.Business.BusinessLayersBLL.Modules.Logging;
using IXSAVIO.Business.BusinessLayersBLL.Modules.Secuirty;
using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel.Requests;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace IXSAVIO.App.Controllers.V2.Modules.Secuirty
{
		[Route("[Controller]/[action]")]
		public class ProfileController : MYEKOAPIControllerBase
		{
				private readonly IProfileBLL service;
				private readonly ILoggingBLL logService;
				private readonly IWebHostEnvironment _webHostEnvironment;

				public ProfileController(
					IHttpContextAccessor httpContextAccessor, IWebHostEnvironment webHostEnvironment,
					IProfileBLL service,
					ILoggingBLL logService) : base(httpContextAccessor)
				{
						_webHostEnvironment = webHostEnvironment;
						this.service = service;
						this.logService = logService;
				}


				/// <summary>
				/// Update Profile Image
				/// </summary>
				/// <param name="file"></param>
				/// <param name="secretLabId"></param>
				/// <param name="userId"></param>
				/// <returns></returns>
				[HttpPost]
				public ActionResult<int> UpdateProfileImage([FromBody] string file, string secretLabId, string userId)
				{

						// Convert.FromBase64String throws FormatException on malformed input,
						// which fails the request before anything is written.
						var bytes = Convert.FromBase64String(file);

						var stream = new MemoryStream(bytes);

						IFormFile formFile = new FormFile(stream, 0, bytes.Length, "xx", "ccc");


						// The file name uses the authenticated user's id from GetUserID, not a
						// request value. The lab id is lowercased first, so a null secretLabId
						// throws here.
						var res = UploadedImage(formFile, GetUserID().ToString(), secretLabId.ToLower());
						// A null name means a path check failed, and the action answers
						// BadRequest. On success it returns 1 rather than the file name.
						if (res == null)
						{
								return BadRequest();
						}

						return 1;
				}

				private string UploadedImage(IFormFile image, string userid, string secretLabId)
				{
						// Both paths are fully resolved, so any .. segments in secretLabId
						// collapse before the checks. For lab "lab1" and user 42 the file is
						// WebRootPath/Upload/UserImage/lab1/User_42.png. For "../x" the folder
						// resolves to Upload/x, fails the first check, and nothing is written.
						string basePath = Path.GetFullPath(Path.Combine(_webHostEnvironment.WebRootPath, @"Upload/UserImage/"));
						string filePath = Path.GetFullPath(Path.Combine(_webHostEnvironment.WebRootPath, @"Upload/UserImage/" + secretLabId));
						string fileName = "User_" + userid + ".png";
						string path = Path.GetFullPath(Path.Combine(filePath, fileName));
						if (!IsInsideFolder(filePath, basePath) || !IsInsideFolder(path, filePath))
						{
								return null;
						}
						// Save the file;
						using (FileStream fs = new FileStream(path, FileMode.Create)) { image.CopyTo(fs); return fileName; }
				}

				/// <summary>
				/// Appending one separator to the trimmed folder stops a sibling such as UserImage2
				/// passing as inside UserImage, whether or not folder already ends with a
				/// separator. The match ignores case.
				/// </summary>
				private static bool IsInsideFolder(string path, string folder)
				{
						string root = Path.TrimEndingDirectorySeparator(folder) + Path.DirectorySeparatorChar;
						return path.StartsWith(root, StringComparison.OrdinalIgnoreCase);
				}

				[HttpPost]
				public async Task<ResultResponse> UpdateUserAppSettings(UpdateUserAppSettingsRequest model)
				{
						// The log is queued before the update runs, so an entry is written even
						// when the update fails. The request model is used both as the log data
						// and as the payload.
						Task.Run(() => logService.SaveOperationLog(GetUserID(), Logger.Helper.LogHandler.LogHandlerFunc(IXSAVIO.Logger.Model.PageEnum.Secuirty_Profile, IXSAVIO.Logger.Model.LogDataTypeEnum.Secuirty_UserAppSettings,model), DateTime.Now, model));
						var result = await service.UpdateUserAppSettings(model, GetUserID());
						return result;
				}

				[HttpGet]
				public async Task<string> GetUserAppSettings()
				{
						// Settings come back for the current user as a single string from the
						// business layer.
						var result = await service.GetUserAppSettings(GetUserID());
						return result;
				}

				[HttpGet]
				public List<AK_GetLastOperationForUser_Result> GetLastOperationForUser()
				{
						var result = service.GetLastOperationForUser(GetUserID());
						return result;
				}
		}
}
