// Stands in for the LifeStyle app's own web API, which can't be had here: an ASP.NET Core minimal
// API on 127.0.0.1 serving every route AllViewModel names ({BaseUrl}api/{controller}/{action}; routes
// match case-insensitively). Everything is kept in memory and answered from what earlier calls
// stored; bodies and answers are the app's own models (LifeStyle.Models) in Newtonsoft.Json.
// Settings:
//   --urls http://127.0.0.1:PORT    the port (default 5080; 0 picks a free one); the host is always 127.0.0.1
//   LIFESTYLE_BACKEND_DATA          folder for saved photos, kept in its Images/ (default: <temp>/lifestyle-backend)
//   LIFESTYLE_BACKEND_DATA_FILE     the About/Terms/Privacy texts, contact data and home tile images
//                                   (default: data.json beside the program)
// No mail goes out from here: a password-reset code is printed on standard output instead.
using System.Text.RegularExpressions;
using LifeStyle.Models;
using LifeStyle.Views.User;
using Microsoft.AspNetCore.StaticFiles;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

var builder = WebApplication.CreateBuilder(args);
var ports = (builder.Configuration["urls"] ?? "http://127.0.0.1:5080")
    .Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
    .Select(u => new Uri(u.Replace("*", "localhost").Replace("+", "localhost")).Port);
builder.WebHost.UseUrls(ports.Select(p => $"http://127.0.0.1:{p}").ToArray());
builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
var app = builder.Build();

string Setting(string name, string fallback) =>
    Environment.GetEnvironmentVariable(name) is { Length: > 0 } value ? value : fallback;
var imagesDir = Directory.CreateDirectory(Path.Combine(
    Setting("LIFESTYLE_BACKEND_DATA", Path.Combine(Path.GetTempPath(), "lifestyle-backend")), "Images")).FullName;
var data = JObject.Parse(File.ReadAllText(
    Setting("LIFESTYLE_BACKEND_DATA_FILE", Path.Combine(AppContext.BaseDirectory, "data.json"))));

// The store; every handler runs under this one lock.
var gate = new object();
var users = new List<RegisterModel>();
var resetCodes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
var waterSettings = new Dictionary<string, WaterSettingModel>();
var waterRecords = new List<WaterListDurations>();
var activities = new List<GenericModel>();
var supportMessages = new List<SupportModel>();
var subscriptions = new List<SubscribeModel>();
var weights = new List<(string UserId, DateTime At, JObject Body)>();
var consultantAnswers = new List<JObject>();
var mealHistory = new List<JObject>();

RegisterModel User(string id) => string.IsNullOrEmpty(id) ? null : users.Find(u => u.Id == id);
RegisterModel UserByEmail(string email) =>
    users.Find(u => string.Equals(u.Email, email?.Trim(), StringComparison.OrdinalIgnoreCase));
// A copy of the stored user without its password.
RegisterModel Profile(RegisterModel u)
{
    var copy = JsonConvert.DeserializeObject<RegisterModel>(JsonConvert.SerializeObject(u));
    copy.Password = copy.ConfirmPasword = null;
    return copy;
}
ResponseRegisterUser Refused(string message) => new() { IsSucess = false, Message = message };
int Year(int year) => year > 0 ? year : DateTime.Now.Year;

// A photo sent as Base64 (optionally a data: URL) is saved under Images/; its relative path is
// what the app puts after ApiService.ImageUrl. Throws FormatException when it is not Base64.
string SavePhoto(string photo, string name)
{
    var bytes = Convert.FromBase64String(photo.StartsWith("data:") ? photo[(photo.IndexOf(',') + 1)..] : photo);
    name = Regex.Replace(Path.GetFileName(name ?? ""), "[^A-Za-z0-9._-]", "_");
    var file = $"{Guid.NewGuid():N}_{(name.Trim('.', '_').Length > 0 ? name : "photo.jpg")}";
    File.WriteAllBytes(Path.Combine(imagesDir, file), bytes);
    return "Images/" + file;
}
bool IsNewPhoto(string photo) => !string.IsNullOrEmpty(photo) && !photo.StartsWith("Images/");

// POST routes read their body (the app's model) and GET routes their query; both answer JSON.
void Post<T>(string route, Func<T, object> handle) where T : new() =>
    app.MapPost("api/" + route, async (HttpRequest request) =>
    {
        T body;
        try { body = JsonConvert.DeserializeObject<T>(await new StreamReader(request.Body).ReadToEndAsync()) ?? new T(); }
        catch (Exception) { body = new T(); }
        lock (gate) return Results.Text(JsonConvert.SerializeObject(handle(body)), "application/json");
    });
void Get(string route, Func<Func<string, string>, object> handle) =>
    app.MapGet("api/" + route, (HttpRequest request) =>
    {
        lock (gate) return Results.Text(JsonConvert.SerializeObject(handle(key => request.Query[key].ToString())), "application/json");
    });
int Int(string text) => int.TryParse(text, out var n) ? n : 0;

// ---- Account ----
Post<RegisterModel>("Account/Register", m =>
{
    if (string.IsNullOrWhiteSpace(m.Email) || string.IsNullOrEmpty(m.Password))
        return Refused("Email and password are required");
    if (m.ConfirmPasword != null && m.ConfirmPasword != m.Password) return Refused("Passwords must match");
    if (UserByEmail(m.Email) != null) return Refused("Email already registered");
    try { if (IsNewPhoto(m.Photo)) m.Photo = SavePhoto(m.Photo, m.PhotoName); }
    catch (FormatException) { return Refused("The photo is not valid Base64"); }
    m.Id = Guid.NewGuid().ToString();
    m.Email = m.Email.Trim();
    m.ConfirmPasword = null;
    m.activeSubscriper = false; m.ExpirationDate = null; m.currentConsultantId = null;
    users.Add(m);
    return new ResponseRegisterUser { IsSucess = true, Message = m.Id, data = Profile(m) };
});

Post<LoginModel>("Account/Login", m =>
{
    var u = UserByEmail(m.Email);
    if (u == null || string.IsNullOrEmpty(m.Password) || u.Password != m.Password)
        return Refused("Invalid email or password");
    return new ResponseRegisterUser { IsSucess = true, Message = "Login successful", data = Profile(u) };
});

Post<ForgetPasswordModel>("Account/ForgetPassword", m =>
{
    var u = UserByEmail(m.Email);
    if (u == null) return Refused("Email not found");
    var code = Random.Shared.Next(1_000_000).ToString("D6");
    resetCodes[u.Email] = code;
    Console.WriteLine($"Reset code for {u.Email}: {code}");
    return new ResponseRegisterUser { IsSucess = true, Message = "Code sent" };
});

Post<VerifivcationModel>("Account/SetPassword", m =>
{
    var u = UserByEmail(m.Email);
    if (u == null || string.IsNullOrWhiteSpace(m.Code)
        || !resetCodes.TryGetValue(u.Email, out var code) || code != m.Code.Trim())
        return Refused("Invalid code or email");
    if (string.IsNullOrEmpty(m.Password)) return Refused("Enter the new password");
    if (m.Password != m.ConfirmPassword) return Refused("Passwords must match");
    u.Password = m.Password;
    resetCodes.Remove(u.Email);
    return new ResponseRegisterUser { IsSucess = true, Message = "Password changed" };
});

Post<RegisterModel>("Account/EditProfile", m =>
{
    var u = User(m.Id);
    if (u == null) return Refused("User not found");
    if (!string.IsNullOrWhiteSpace(m.Email) && UserByEmail(m.Email) is { } other && other != u)
        return Refused("Email already registered");
    try { if (IsNewPhoto(m.Photo)) u.Photo = SavePhoto(m.Photo, m.PhotoName); }
    catch (FormatException) { return Refused("The photo is not valid Base64"); }
    // Fields sent non-null replace the stored ones; the subscription fields are the server's own.
    u.UserName = m.UserName ?? u.UserName;
    u.MaritalStatus = m.MaritalStatus ?? u.MaritalStatus;
    u.Email = string.IsNullOrWhiteSpace(m.Email) ? u.Email : m.Email.Trim();
    u.Address = m.Address ?? u.Address;
    u.PhoneNumber = m.PhoneNumber ?? u.PhoneNumber;
    u.Gender = m.Gender ?? u.Gender;
    u.LangApp = m.LangApp ?? u.LangApp;
    u.Weight = m.Weight ?? u.Weight;
    u.PhotoName = m.PhotoName ?? u.PhotoName;
    u.PromoCode = m.PromoCode ?? u.PromoCode;
    u.PerimeterCenter = m.PerimeterCenter ?? u.PerimeterCenter;
    u.QuestionSystems = m.QuestionSystems ?? u.QuestionSystems;
    u.QuestionSystemVM = m.QuestionSystemVM ?? u.QuestionSystemVM;
    u.CheckUser = m.CheckUser;
    if (!string.IsNullOrEmpty(m.Password)) u.Password = m.Password;
    return new ResponseRegisterUser { IsSucess = true, Message = "Profile updated", data = Profile(u) };
});

Post<DeviceInfo>("Account/AppImages", m => new ResponseModel
{
    data = data["AppImages"]?[m.AppLanguage == "en" ? "en" : "ar"]?.ToObject<ImagesModelEnglish>()
});

Get("Account/logout", q => User(q("userId")) != null);

Get("Account/ChangeLangApp", q =>
{
    var u = User(q("userId"));
    if (u == null || string.IsNullOrWhiteSpace(q("langApp"))) return false;
    u.LangApp = q("langApp");
    return true;
});

// ---- Settings: water ----
Post<WaterSettingModel>("Settings/AddSetting", m =>
{
    if (User(m.UserId) == null) return new WaterSettingModelVM { isSucess = false };
    waterSettings[m.UserId] = m;
    return new WaterSettingModelVM { isSucess = true, data = m };
});

Get("Settings/GetSetting", q => waterSettings.GetValueOrDefault(q("userId") ?? ""));

// AddRecord carries the day's running total, which replaces the total stored for that day.
Post<WaterListDurations>("Settings/AddRecord", m =>
{
    if (User(m.UserId) == null) return new WaterSettingModelVM { isSucess = false };
    waterRecords.RemoveAll(r => r.UserId == m.UserId && r.DrinkDate.Date == m.DrinkDate.Date);
    waterRecords.Add(new WaterListDurations
    {
        UserId = m.UserId, DrinkDate = m.DrinkDate, TotalWaterQuantityDrink = m.TotalWaterQuantityDrink
    });
    return new WaterSettingModelVM { isSucess = true };
});

Post<GetDailyWaterDrink>("Settings/GetDailyWaterRecord", m => new GetDailyWaterDrinkVM
{
    data = waterRecords.Find(r => r.UserId == m.UserId && r.DrinkDate.Day == m.Day
        && r.DrinkDate.Month == m.Month && r.DrinkDate.Year == Year(m.year))?.TotalWaterQuantityDrink ?? 0
});

Post<GetUserListRecord>("Settings/GetUserListRecord", m => new WaterListDurationsVM
{
    data = waterRecords.Where(r => r.UserId == m.UserId && r.DrinkDate.Month == m.Month && r.DrinkDate.Year == Year(m.year))
        .OrderBy(r => r.DrinkDate).ToList()
});

// ---- Settings: activities ----
bool AddActivity(GenericModel m)
{
    if (User(m.UserId) == null) return false;
    if (m.Date1 == default) m.Date1 = DateTime.Now;
    activities.Add(m);
    return true;
}

Post<GenericModel>("Settings/AddCurrentActivityCalleroy", m => AddActivity(m));

Post<TotalCaloriesVM>("Settings/AddActivityCalleroy", m =>
{
    foreach (var activity in m.data ?? new List<GenericModel>()) AddActivity(activity);
    return new WaterListDurationsVM { data = new List<WaterListDurations>() };
});

Post<GetDailyWaterDrink>("Settings/GetActivityCalleroyList", m => new TotalCaloriesVM
{
    data = activities.Where(a => a.UserId == m.UserId && a.Date1.Day == m.Day && a.Date1.Month == m.Month
        && a.Date1.Year == Year(m.year)).OrderBy(a => a.Date1).ToList()
});

// The month chart sends no year (0): that is the current year.
Post<GetUserListRecord>("Settings/GetActivityCalleroyListByMonth", m => new TotalCaloriesVM
{
    data = activities.Where(a => a.UserId == m.UserId && a.Date1.Month == m.Month && a.Date1.Year == Year(m.year))
        .OrderBy(a => a.Date1).ToList()
});

// ---- Settings: texts and support ----
GenericSetting Text(string key) => new()
{
    DataAbout = (string)data[key],
    DataContact = data["Contact"]?.ToObject<ContactData>()
};
Get("Settings/About", q => Text("About"));
Get("Settings/Terms", q => Text("Terms"));
Get("Settings/privcy", q => Text("Privacy"));

Post<SupportModel>("Settings/CustomerSupport", m =>
{
    if (string.IsNullOrWhiteSpace(m.Subject) || string.IsNullOrWhiteSpace(m.Body)) return false;
    supportMessages.Add(m);
    Console.WriteLine($"Support message from {m.Name} <{m.Email}>: {m.Subject}: {m.Body}");
    return true;
});

// ---- Consultant ----
Get("Consultant/GetUserData", q => User(q("userId")) is { } u ? Profile(u) : null);

Post<SubscribeModel>("Consultant/UserSubscripe", m =>
{
    var u = User(m.UserId);
    if (u == null || subscriptions.Any(s => s.UserId == m.UserId && s.PackageId == m.PackageId)) return false;
    subscriptions.Add(m);
    u.activeSubscriper = true;
    u.currentConsultantId = m.ConsultantId;
    u.ExpirationDate = m.Daily ? DateTime.Now.AddDays(1) : m.Weekly ? DateTime.Now.AddDays(7)
        : m.Monthly ? DateTime.Now.AddMonths(1) : null;
    return true;
});

Get("Consultant/GetUserSubscripes", q => subscriptions.Where(s => s.UserId == q("UserId")).ToList());

// The app's WieghtModel has no members: whatever comes is kept, for the user its UserId names.
Post<JObject>("Consultant/WeightStatstic", m =>
{
    var userId = (string)m.GetValue("UserId", StringComparison.OrdinalIgnoreCase);
    if (User(userId) == null) return false;
    weights.Add((userId, DateTime.Now, m));
    return true;
});

Get("Consultant/WeightStatsticList", q => weights
    .Where(w => w.UserId == q("userId") && (Int(q("month")) == 0 || w.At.Month == Int(q("month")))
        && (Int(q("year")) == 0 || w.At.Year == Int(q("year"))))
    .Select(w => w.Body).ToList());

// Nothing here creates consultants, their questions or programmes, so these answers are empty.
Get("Consultant/GetConsultants", q => new List<DoctorModel>());
Get("Consultant/GetConsultant", q => null);
Get("Consultant/GetConsultApi", q => null);
Get("Consultant/GetProgramByUserId", q => new List<FoodModel>());
Get("Consultant/GetConsultantQuestions", q => new List<DoctorQuestionsModel>());

Post<JObject>("Consultant/AnswerConsultantQuestions", m => { consultantAnswers.Add(m); return true; });
Post<JObject>("Consultant/Programmealhistory", m => { mealHistory.Add(m); return true; });

// ---- Saved photos, under ApiService.ImageUrl ----
app.MapGet("Images/{file}", (string file) =>
{
    var path = Path.Combine(imagesDir, Path.GetFileName(file));
    if (!File.Exists(path)) return Results.NotFound();
    return Results.File(path, new FileExtensionContentTypeProvider().TryGetContentType(path, out var type)
        ? type : "application/octet-stream");
});

app.Run();
