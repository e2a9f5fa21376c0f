/*
 * Listing response with the user profiles of accessible projects.
 */
using System.Collections.Generic;

internal sealed class ProjectListResponse : ListingBase {
    public List<UserProfile> AccessibleProjects;
}
