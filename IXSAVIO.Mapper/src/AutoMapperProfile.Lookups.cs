/*
 * Maps each lookup entity to IdNameDropDown through the entity's own key and name fields, and maps
 * back again through ReverseMap. Program registers this profile.
 */
using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel.Requests;

namespace IXSAVIO.Mapper
{
    public partial class AutoMapperProfile
    {
        /// <summary>
        /// Only one part of this partial class can declare the parameterless constructor, so other
        /// parts cannot add their own.
        /// </summary>
        public AutoMapperProfile()
        {
            #region Lookups
            // A Membership with Mebid 3 maps to Id 3, and its Mebname maps to Name. The reverse
            // map fills Mebid and Mebname from Id and Name.
            CreateMap<Membership, IdNameDropDown>().ForMember(d => d.Id, o => o.MapFrom(s => s.Mebid)).ForMember(d => d.Name, o => o.MapFrom(s => s.Mebname)).ReverseMap();
            CreateMap<Title, IdNameDropDown>().ForMember(d => d.Id, o => o.MapFrom(s => s.TitleID)).ForMember(d => d.Name, o => o.MapFrom(s => s.TitleName)).ReverseMap();
            CreateMap<TestVacutainer, IdNameDropDown>().ForMember(d => d.Id, o => o.MapFrom(s => s.vacID)).ForMember(d => d.Name, o => o.MapFrom(s => s.vacName)).ReverseMap();
            CreateMap<TestDepartment, IdNameDropDown>().ForMember(d => d.Id, o => o.MapFrom(s => s.departCode)).ForMember(d => d.Name, o => o.MapFrom(s => s.departName)).ReverseMap();
            CreateMap<TestSampleType, IdNameDropDown>().ForMember(d => d.Id, o => o.MapFrom(s => s.sampleID)).ForMember(d => d.Name, o => o.MapFrom(s => s.sampleName)).ReverseMap();
            #endregion
        }
    }
}
