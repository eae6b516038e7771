namespace GarteVex.Application.ModelView
{
    /// <summary>
    /// Token answered by a successful login.
    /// </summary>
    public class LoginResponseViewModel
    {
        public string AccessToken { get; set; }
        public double ExpiresIn { get; set; }
        public UserTokenViewModel UserToken { get; set; }
    }

    /// <summary>
    /// Id is a string here, unlike the Guid ids on the DTOs.
    /// </summary>
    public class UserTokenViewModel
    {
        public string Id { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// This is null unless assigned; it has no empty default.
        /// </summary>
        public IEnumerable<ClaimViewModel> Claims { get; set; }
    }

    public class ClaimViewModel
    {
        public string Value { get; set; }
        public string Type { get; set; }
    }
}
