/// <summary>
/// The lottery's countries (draws), as the server numbers them (countryType).
/// </summary>
public enum enCountryType
{
    INDO1130 = 1,
    KOREA = 2,
    CHINA4D = 3,
    SINGAPORE = 4,
    SINGAPORE49 = 5,
    INDO1730 = 6
}
